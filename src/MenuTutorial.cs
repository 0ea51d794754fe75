using UnityEngine;

public class MenuTutorial : MonoBehaviour
{
    public void Start()
    { BannerAdHandler Banner = FindObjectOfType<BannerAdHandler>();
        if (Banner != null)
            Banner.DestroyBannerAd();

        int XP = CustomPlayerPrefs.GetInt("Experience", 0);
        if (XP == 1)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            CustomPlayerPrefs.SetEntry("Experience", 1);
            CustomPlayerPrefs.SetEntry("FirstStart", false);
        }
    }
}
