using UnityEngine;

public class MenuButtons : MonoBehaviour
{
    void Start()
    { }

    void Update()
    { }

    public void PlayGame()
    { PlayableAnimalList.Animal SelectedAnimal = FindObjectOfType<AnimalSelectorGUI>().SelectedAnimal;
        if (AnimalIAPHandler.IsSelectedAnimalOwned()
            || (!string.IsNullOrEmpty(SelectedAnimal.SoomlaID) && SelectedAnimal.SoomlaID.Contains("marco") && CustomPlayerPrefs.GetInt("GamesPlayed", 0) >= 10))
        {
            Application.LoadLevel(2);
        }
        else if(!string.IsNullOrEmpty(SelectedAnimal.SpecialCondition) && !SelectedAnimal.SoomlaID.Contains("marco"))
        {
            SettingsUI[] UIs = Resources.FindObjectsOfTypeAll<SettingsUI>();
            if(UIs != null && UIs.Length > 0)
            {
                UIs[0].OnSocialButtonPressed();
            }
        }
    }
}
