using UnityEngine;
using UnityEngine.UI;

public class LevelNameHolder : MonoBehaviour
{
    private TravelSelectorHolder _TravelSelector;

    void Start()
    {
        _TravelSelector = GetComponentInParent<TravelSelectorHolder>();
        _TravelSelector.OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(levelSelector_OnSelectionChanged);
        PlayableLevelList LevelList = FindObjectOfType<PlayableLevelList>();
        PlayableLevelList.Level PlayerPrefLevel = LevelList.GetLevelByName(CustomPlayerPrefs.GetString("SelectedLevel", string.Empty));

        GetComponent<LocalizedLabelGUI>().SetLocalization(PlayerPrefLevel.LocalizedName);

        levelSelector_OnSelectionChanged(_TravelSelector);
    }

    void OnDestroy()
    {
        TravelSelectorHolder Holder = FindObjectOfType<TravelSelectorHolder>();
        if (Holder != null)
        {
            Holder.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(levelSelector_OnSelectionChanged);
        }
    }

    void levelSelector_OnSelectionChanged(ScrollSelector SlectorGUIRef)
    { Debug.LogWarning("Selected: " + SlectorGUIRef.SelectedItemRef);
        if (SlectorGUIRef.SelectedItemRef != null)
        {
            string RepresentedLevelName = SlectorGUIRef.SelectedItemRef.GetComponent<LevelRepresentationGUI>().RepresentedLevel;
            PlayableLevelList LevelList = FindObjectOfType<PlayableLevelList>();
            PlayableLevelList.Level RepresentedLevel = LevelList.GetLevelByName(RepresentedLevelName);
            GetComponent<LocalizedLabelGUI>().SetLocalization(RepresentedLevel.LocalizedName);

            bool IsOwned = LevelOwner.IsLevelOwned(RepresentedLevelName);

            GetComponent<UnityEngine.UI.Text>().color = IsOwned || _TravelSelector.HideOwned ? Color.white : new Color(0.7f, 0.7f, 0.7f, 0.7f);

            transform.parent.gameObject.SetActive(true);
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }

    }
}
