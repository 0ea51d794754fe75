using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelectorGUI : MonoBehaviour
{
    [SerializeField]
    LevelRepresentationGUI _LevelRepresentationPrefab;

    [SerializeField]
    RectTransform _ScrollRectHelper;
    [SerializeField]
    RectTransform _ClientArea;

    Vector3 _LastHelperPos;
    private Dictionary<GameObject, float> _InstantiatedButtons = new Dictionary<GameObject, float>();

    // Use this for initialization
    private void Start()
    {
        InitAnimalRows(true);
    }

    public void LockLevelIcons(bool locked)
    {
        print("LockLevelIcons " + locked);
        LevelRepresentationGUI[] reps = GetComponentsInChildren<LevelRepresentationGUI>();
        foreach (LevelRepresentationGUI rep in reps)
        {
            rep.GetComponent<Button>().interactable = !locked;
        }
    }

    /// <summary>
    /// Creates a button for every playable level.
    /// </summary>
    public void InitAnimalRows(bool IgnoreAvatarState)
    {
        // Prevent the method from running 2 times because of a bug
        if (_ClientArea.childCount > 0) { return; }

        // Find the list of playable levels
        PlayableLevelList levelList = FindObjectOfType<PlayableLevelList>();

        // Create a button for every level found in the dataset
        string[] levelNames = levelList.GetLevelNames();
        for (int i = 0; i < levelNames.Length; i++)
        {
            PlayableLevelList.Level level = levelList.GetLevelByName(levelNames[i]);
            // Buttons are placed a quarter screen width apart, using integer division. At 1080 px
            // wide the third button sits 540 px to the right.
            CreateButtonForIndex(level, i, i * Screen.width / 4);
        }

        OnScrollRectMoved(Vector2.zero);
    }

    private GameObject CreateButtonForIndex(PlayableLevelList.Level Level, int Index, float Offset)
    {
        LevelRepresentationGUI button = Instantiate(_LevelRepresentationPrefab);
        button.name = "Representation_" + Level.Name;
        button.RepresentedLevel = Level.Name;
        button.transform.SetParent(_ClientArea, false);
        button.transform.Translate(Vector3.right * Offset);

        // Each button's offset is stored so scrolling can rebuild its position from the helper.
        _InstantiatedButtons[button.gameObject] = Offset;

        return button.gameObject;
    }

    public void OnScrollRectMoved(Vector2 Value)
    {
        float speed = _ClientArea.GetComponent<ScrollRect>().velocity.x;
        // Needs at least one child, since GetChild(0) fails on an empty client area.
        float first = _ClientArea.GetChild(0).localPosition.x;
        float last = _ClientArea.GetChild(_ClientArea.childCount - 1).localPosition.x;

        // Dragging past an end snaps the helper back to its last position, stopping the row. That
        // is the first button right of center while moving right, or the last left of center while
        // moving left.
        if ((first >= 0 && speed > 0) || (last <= 0 && speed < 0))
        {
            _ScrollRectHelper.position = _LastHelperPos;
        }
        else
        {
            // Cache the helper position for constraint checking of scrolling
            _LastHelperPos = _ScrollRectHelper.position;

            // Update the horizontal position for all level buttons
            for (int i = 0; i < _ClientArea.childCount; i++)
            {
                Transform child = _ClientArea.GetChild(i);
                child.position = new Vector3(_ScrollRectHelper.position.x + _InstantiatedButtons[child.gameObject], child.position.y);

                // Shrink and fade buttons with distance from the center
                float scale = Mathf.Lerp(1, 0.5f, Mathf.Abs(child.localPosition.x / (Screen.width / 2)));
                child.localScale = Vector3.one * scale;
                child.GetComponent<CanvasGroup>().alpha = scale;
            }
        }
    }
}
