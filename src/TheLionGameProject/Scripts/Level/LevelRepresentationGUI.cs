/*
 * Drives one level button in the travel selector. It tints itself by ownership, shows unlock
 * progress, and writes its level to the SelectedLevel pref when the shared TravelSelectorHolder
 * reports it as selected. It subscribes to that holder in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRepresentationGUI : MonoBehaviour
{

    public string RepresentedLevel;
    public string SoomlaID;
    public Image UnlockProgressRef;

    void Start()
    {
        UpdateColors();

        TravelSelectorHolder travel = FindObjectOfType<TravelSelectorHolder>();
        travel.OnSelectionChanged += travel_OnSelectionChanged;
        travel.OnScrollRectMoved(Vector2.zero);
    }

    void OnDestroy()
    {
        //Unsubscribe from events when the object is destroyed. The travelholder exists longer than new level representations spawn.
        TravelSelectorHolder travel = FindObjectOfType<TravelSelectorHolder>();

        if (travel != null)
        {
            travel.OnSelectionChanged -= travel_OnSelectionChanged;
        }
    }

    void travel_OnSelectionChanged(ScrollSelector SlectorGUIRef)
    {
        UpdateColors();

        if (SlectorGUIRef.SelectedItemRef == gameObject)
            CustomPlayerPrefs.SetEntry("SelectedLevel", RepresentedLevel);
    }

    public void UpdateColors()
    {
        // When the holder's HideOwned is set, every level shows plain white.
        if (!LevelOwner.IsLevelOwned(RepresentedLevel) && !GetComponentInParent<TravelSelectorHolder>().HideOwned)
        {
            GetComponent<Image>().color = new Color(0.5f, 0.125f, 0.125f, 0.5f);

            if (UnlockProgressRef != null)
            {
                // The float casts keep partial progress, e.g. 10 of 25 tickets gives 0.4 instead
                // of integer 0.
                UnlockProgressRef.fillAmount = (float)LevelOwner.LevelUnlockStatus(RepresentedLevel) / (float)LevelOwner.Instance.UnlockTickets;
            }
        }
        else
        {
            GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Set level will set the currently selected chapter to this chapter.
    /// </summary>
    public void SetLevel()
    {
        CustomPlayerPrefs.SetEntry("SelectedLevel", RepresentedLevel);
    }
}
