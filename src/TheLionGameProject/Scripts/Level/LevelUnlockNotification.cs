/*
 * Updates a localized info label each time the TravelSelectorHolder selection changes, picking the
 * message from the selected level's state. It subscribes in Start and unsubscribes in OnDestroy,
 * which relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockNotification : MonoBehaviour
{
    Text _InfoText;
    TravelSelectorHolder _TravelHolder;

    // Use this for initialization
    void Start()
    {
        _InfoText = GetComponentInChildren<Text>();
        _TravelHolder = FindObjectOfType<TravelSelectorHolder>();
        _TravelHolder.OnSelectionChanged += _TravelHolder_OnSelectionChanged;
    }

    void OnDestroy()
    {
        _TravelHolder.OnSelectionChanged -= _TravelHolder_OnSelectionChanged;
    }

    private void _TravelHolder_OnSelectionChanged(ScrollSelector SlectorGUIRef)
    {
        LocalizedLabelGUI localizedText = _InfoText.GetComponent<LocalizedLabelGUI>();
        string travel = SlectorGUIRef.SelectedItemRef.GetComponent<LevelRepresentationGUI>().RepresentedLevel;

        // Cases in order: the name soon in any casing, an owned level, then a locked level whose
        // message gets its current and total ticket counts as variables.
        if (travel.ToLower() == "soon")
        {
            localizedText.SetLocalization(45);
        }
        else if (LevelOwner.IsLevelOwned(travel))
        {
            localizedText.SetLocalization(43);
        }
        else
        {
            localizedText.SetLocalization(44, new LocalizationVariablePair("current", LevelOwner.LevelUnlockStatus(travel).ToString()),
                                              new LocalizationVariablePair("total", LevelOwner.Instance.UnlockTickets.ToString()));
        }
    }
}
