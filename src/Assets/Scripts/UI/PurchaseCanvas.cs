/*
 * Static entry points for a purchase popup: SetupElements fills in the item name and icon, and
 * DisplayCanvas restarts the pop-out animation and shows the canvas. Both go through a scene
 * instance that is found on first use, and both do nothing when none exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCanvas : MonoBehaviour
{
	[SerializeField]
	private Image _ItemIcon;
	[SerializeField]
	private Text _ItemText;

	[SerializeField]
	private Animator _ItemAnimator;


	private void _SetupElements(string Name, Sprite Icon)
	{
		_ItemIcon.sprite = Icon;
		_ItemText.text = Name;
	}
	private void _DisplayCanvas()
	{
		Canvas c = GetComponent<Canvas>();
		if (c != null)
		{
			// CrossFade with zero duration jumps straight to this state, so each display replays
			// the animation from there.
			_ItemAnimator.CrossFade("PopOutAnimal_wait", 0.0f);
			_ItemAnimator.enabled = true;
			c.enabled = true;

			AudioHandler audioHandler = GetComponent<AudioHandler>();
			if (audioHandler != null)
				audioHandler.FadeOut();
		}
	}


	private static PurchaseCanvas _PurchaseCanvas;
	private static PurchaseCanvas PurchaseCanvasInstance
	{
		get
		{
			// Unity's null check also treats a destroyed instance as null, so a replaced canvas is
			// found again.
			if (_PurchaseCanvas == null)
			{
				_PurchaseCanvas = GameObject.FindObjectOfType<PurchaseCanvas>();
			}

			return _PurchaseCanvas;
		}
	}

	public static void SetupElements(string Name, Sprite Icon)
	{
		if (PurchaseCanvasInstance != null)
		{
			PurchaseCanvasInstance._SetupElements(Name, Icon);
		}
	}
	public static void DisplayCanvas()
	{
		if (PurchaseCanvasInstance != null)
		{
			PurchaseCanvasInstance._DisplayCanvas();
		}
	}
}
