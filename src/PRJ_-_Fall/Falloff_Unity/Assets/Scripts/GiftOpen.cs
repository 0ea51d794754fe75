/*
 * Runs a gift-box reveal. SetupGui stores the store item ID and icon, and OpenPackage plays the
 * open animation, shows the item and its flash and labels it with the store item's name.
 * ClosePackage destroys the box after 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class GiftOpen : MonoBehaviour {

    string _SoomlaId;

	[SerializeField]
	Sprite _BoxOpenSprite;

	[SerializeField]
	Image _BoxImageRef;

	[SerializeField]
	GameObject _PopOutItemRef;

	[SerializeField]
	GameObject _ItemFlash;

	[SerializeField]
	Text BottomText;


		
	void Start () 
	{
		AudioHandler aHandler = GetComponent<AudioHandler>();
		if(aHandler != null)
		{
			aHandler.FadeOut();
		}
	}

	public void SetupGui(string ItemId, Sprite Icon)
    {
        _SoomlaId = ItemId;
        _PopOutItemRef.GetComponent<Image>().sprite = Icon;
    }

	/// <summary>
	/// Disables the box button so it can't be opened twice; the label changes only when the stored
	/// ID resolves to a store item.
	/// </summary>
	public void OpenPackage()
	{
        _BoxImageRef.GetComponent<Animator>().SetBool("Opened", true);
        _BoxImageRef.GetComponent<Button>().interactable = false;
		_PopOutItemRef.gameObject.SetActive(true);
		_ItemFlash.SetActive(true);
		VirtualItem item = StoreInfo.GetItemByItemId(_SoomlaId);
        if (item != null)
		{
			BottomText.text = item.Name;
		}
	}

	public void ClosePackage()
	{
		// MAKE SCREEN GO BACK
		Destroy(gameObject, 0.2f);

		// Also finds inactive handlers, so every NotificationHandler rechecks its events after the
		// gift closes.
		NotificationHandler[] nHandlers = Resources.FindObjectsOfTypeAll<NotificationHandler>();
		foreach(NotificationHandler nHandler in nHandlers)
		{
			nHandler.CheckForEvents();
		}
	}
}
