/*
 * Lays out a horizontal row of prefab instances under a scrollable holder and picks an item near
 * the horizontal center as the selection. Start builds the items once and stores each one's fixed
 * x offset. OnScrollRectMoved takes a scroll value and is also called after setup and by
 * ScrollToItem. It places every child at the helper's x plus its offset, undoes drags past either
 * end by restoring the helper's last accepted position, then scales and fades items by distance
 * and writes the winner to SelectedItemIndex. That setter raises OnSelectionChanged only when the
 * index actually changes, while RefreshSelected always raises it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScrollSelector : MonoBehaviour
{
	/// <summary>
	/// Offset per created item, keyed by instance; every child of _ProductHolder needs an entry
	/// here or the lookup in OnScrollRectMoved throws.
	/// </summary>
	protected Dictionary<GameObject, float> _InstantiatedOffsets = new Dictionary<GameObject, float>();
	[SerializeField]
	protected RectTransform _ProductHolder;
	[SerializeField]
	protected RectTransform _ScrollRectHelper;
	/// <summary>
	/// Helper position from the last call that was not rejected as out of range; it is restored
	/// when a drag goes past either end.
	/// </summary>
	protected Vector3 _LastHelperPos;

	public delegate void ScrollSelectionChangedEventHandler(ScrollSelector SlectorGUIRef);
	public event ScrollSelectionChangedEventHandler OnSelectionChanged;

	[SerializeField]
	protected GameObject[] ItemPrefabs;

	[SerializeField]
	protected float _Spacing = 4.0f;

	protected int _SelectedItemIndex = 0;
	public int SelectedItemIndex
	{
		get
		{
			return _SelectedItemIndex;
		}
		set
		{
			if (_SelectedItemIndex != value)
			{
				_SelectedItemIndex = value;

				if (OnSelectionChanged != null)
					OnSelectionChanged(this);
			}
		}
	}

	public GameObject SelectedItemRef
	{
		get
		{
			// Returns null when the holder has no child at the selected index, for example before
			// the items are built.
			if (_ProductHolder.childCount > _SelectedItemIndex)
				return _ProductHolder.GetChild(_SelectedItemIndex).gameObject;

			return null;
		}
	}

	// Use this for initialization
	void Start()
	{
		InitItems();
	}

	public void RefreshSelected()
	{
		if (OnSelectionChanged != null)
			OnSelectionChanged(this);
	}
	protected void InitItems(bool resetItems = false)
	{
		// With resetItems the existing children are destroyed and rebuilt; without it an already
		// populated holder is left alone, so Start never duplicates items.
		if (resetItems)
		{
			for (int i = 0; i < _ProductHolder.childCount; i++)
			{
				GameObject.Destroy(_ProductHolder.GetChild(i).gameObject);
			}
		}
		else if (_ProductHolder.childCount > 0)
		{
			return;
		}

		int ix = 0;
		foreach (GameObject item in ItemPrefabs)
		{
			CreateItemRepresentation(item, ix);
			++ix;
		}

		// A zero value lays out the items without counting as user scrolling, so
		// SelectionSound.CanvasActivation is left unchanged.
		OnScrollRectMoved(Vector2.zero);
	}
	protected GameObject CreateItemRepresentation(GameObject prefabRef, int index = -1)
	{
		GameObject ProductObject = Instantiate(prefabRef);

		// Items are spaced a fixed fraction of the screen width apart: with width 1080 and
		// _Spacing 4, index 2 gets 2 * 1080 / 4 = 540.
		float offset = index * Screen.width / _Spacing;

		ProductObject.transform.SetParent(_ProductHolder, false); // keep the local orientation and scaling instead of the world space ones
		ProductObject.transform.Translate(Vector3.right * offset);

		_InstantiatedOffsets[ProductObject] = offset;

		return ProductObject;
	}

	public void OnScrollRectMoved(Vector2 Value)
	{
		if (_ProductHolder.childCount == 0)
			return;

		// Any nonzero scroll value clears the activation flag, which lets SelectionSound play on
		// later selection changes.
		if (Value.magnitude > 0)
			SelectionSound.CanvasActivation = false;

		float velocity = _ProductHolder.GetComponent<ScrollRect>().velocity.x;
		float mostLeftPos = _ProductHolder.GetChild(0).localPosition.x;
		float mostRightPos = _ProductHolder.GetChild(_ProductHolder.childCount - 1).localPosition.x;

		// When the first item is already at or right of the holder's center and the drag moves
		// right, only the helper is snapped back and nothing else is updated; the next branch does
		// the same for the last item and leftward drags.
		if (mostLeftPos >= 0 && velocity > 0) // dragged out of range
		{
			_ScrollRectHelper.position = _LastHelperPos;

			return;
		}
		else if (mostRightPos <= 0 && velocity < 0) // dragged out of range
		{
			_ScrollRectHelper.position = _LastHelperPos;
			return;
		}
		else
		{
			_LastHelperPos = _ScrollRectHelper.position;
		}

		// Each item's distance from center is compared only with the previous item's distance, not
		// with a running minimum. An item closer than its left neighbour shrinks that neighbour to
		// 0.5 and becomes the selection, while item 0 keeps scale 1 unless item 1 overtakes it.
		float smallestDst = float.MinValue;
		int selectedIndex = 0;
		for (int i = 0; i < _ProductHolder.childCount; i++)
		{
			Transform T = _ProductHolder.GetChild(i);
			T.position = new Vector3(_ScrollRectHelper.position.x + _InstantiatedOffsets[T.gameObject], T.position.y);

			float scale = 1.0f;

			float xPos = Mathf.Abs(T.localPosition.x);

			if (i != 0)
			{
				if (xPos < smallestDst)
				{
					Transform prevP = _ProductHolder.GetChild(i - 1);
					prevP.localScale = Vector3.one * 0.5f;

					// Scale falls from 1.2 at the center to 0.5 at half a screen away. With width
					// 1080, an item 270 from center gets Lerp(1.2, 0.5, 0.5) = 0.85, and
					// Mathf.Lerp clamps farther items to 0.5.
					scale = Mathf.Lerp(1.2f, 0.5f, Mathf.Abs(T.localPosition.x / (Screen.width / 2)));
					selectedIndex = i;
				}
				else
				{
					scale = 0.5f;
				}

			}

			smallestDst = xPos;
			T.localScale = Vector3.one * scale;
			// Alpha follows the same value as the scale.
			T.GetComponent<CanvasGroup>().alpha = scale;
		}

		SelectedItemIndex = selectedIndex;
	}

	/// <summary>
	/// Slam the scroll rect to the desired index
	/// </summary>
	/// <param name="itemIndex"></param>
	public void ScrollToItem(int itemIndex)
	{
		// Moves the helper so that item itemIndex sits at the screen center. With width 1080 and
		// _Spacing 4, index 2 gives x = -2 * 270 + 540 = 0, so that item lands at 0 + 540.
		// Screen.width / 2 uses integer division.
		_ScrollRectHelper.position = new Vector3((-itemIndex * (Screen.width / _Spacing) + Screen.width / 2), Screen.height / 2, 0);
		OnScrollRectMoved(Vector3.zero);
	}
}
