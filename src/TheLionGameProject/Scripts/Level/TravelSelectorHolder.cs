using System.Collections;
using UnityEngine;

public class TravelSelectorHolder : ScrollSelector
{
    [SerializeField]
    bool _HideOwned;

    /// <summary>
    /// When set, only the levels that are not owned yet are represented.
    /// </summary>
    public bool HideOwned
    {
        get { return _HideOwned; }
    }

    public LevelRepresentationGUI SelectedLevelRepresentation
    {
        get { return SelectedItemRef.GetComponent<LevelRepresentationGUI>(); }
    }

    public string SelectedLevel
    {
        get { return SelectedLevelRepresentation.RepresentedLevel; }
    }

    void Start()
    {
        CreateLevelItems();
    }

    void OnEnable()
    {
        if (_ProductHolder.childCount > 0)
        {
            CreateLevelItems();
        }
        StartCoroutine(InitialScroll());
    }

    /// <summary>
    /// Creates a representation for every level prefab. Owned levels are left out when they are hidden, so the items are recreated each time.
    /// </summary>
    void CreateLevelItems()
    {
        if (_ProductHolder.childCount > 0 && !_HideOwned)
        {
            return;
        }

        for (int i = _ProductHolder.childCount - 1; i >= 0; i--)
        {
            GameObject item = _ProductHolder.GetChild(i).gameObject;
            _InstantiatedOffsets.Remove(item);
            item.transform.SetParent(null);
            Destroy(item);
        }

        int index = 0;
        foreach (GameObject prefab in ItemPrefabs)
        {
            if (_HideOwned && LevelOwner.IsLevelOwned(prefab.GetComponent<LevelRepresentationGUI>().RepresentedLevel))
            {
                continue;
            }
            CreateItemRepresentation(prefab, index++);
        }
    }

    /// <summary>
    /// Scrolls to the saved level once the level representations are set up.
    /// </summary>
    IEnumerator InitialScroll()
    {
        yield return null;
        yield return new WaitForEndOfFrame();

        if (_ProductHolder.childCount == 0)
        {
            yield break;
        }

        string savedLevel = CustomPlayerPrefs.GetString("SelectedLevel", string.Empty);
        int index = 0;
        for (int i = 0; i < _ProductHolder.childCount; i++)
        {
            if (_ProductHolder.GetChild(i).GetComponent<LevelRepresentationGUI>().RepresentedLevel == savedLevel)
            {
                index = i;
                break;
            }
        }

        ScrollToItem(index);
        RefreshSelected();
    }
}
