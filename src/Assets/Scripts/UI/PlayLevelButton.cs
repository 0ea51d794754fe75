/*
 * Drives the play button of a level selector. Whenever the selected level changes, it shows a play
 * icon for owned levels and a store price or "soon" for unowned ones; with _HidePrice set it shows
 * a static locked icon instead. Pressing it loads scene 2 for an owned level or starts a store
 * purchase. The purchase callback, onMarketPurchase, unlocks the level, refreshes the selector and
 * hides the button once every listed level is owned. A level counts as listed when its
 * LocalizedName is greater than -1.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayLevelButton : MonoBehaviour {
	[SerializeField]
	private bool _HidePrice;
	private TravelSelectorHolder _LevelSelectorRef;
	public Image PlayIcon;
	private Text _PriceTextRef;

	private string _LevelToUnlock;

	void Start()
	{
		_LevelSelectorRef = GetComponentInParent<TravelSelectorHolder>();
		_LevelSelectorRef.OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(levelSelector_OnSelectionChanged);
		_PriceTextRef = GetComponentInChildren<Text>();

		// Runs the handler once so the button matches the selection present at startup.
		levelSelector_OnSelectionChanged(_LevelSelectorRef);

		PlayableLevelList playableLevels = FindObjectOfType<PlayableLevelList>();
		if (playableLevels != null)
		{
			int amount = 0;
			string[] names = playableLevels.GetLevelNames();
			foreach (string item in names)
			{
				PlayableLevelList.Level l = playableLevels.GetLevelByName(item);
				if (l.LocalizedName > -1)
					amount++;
			}

			// The button hides itself when the owned count equals the number of listed levels,
			// unless _HidePrice is set.
			if (amount == LevelOwner.OwnedLevels.Count && !_HidePrice)
			{
				gameObject.SetActive(false);
			}
		}
	}

	void OnDestroy()
	{
		// Removing with a fresh delegate works because delegate equality compares target and
		// method; removing a handler that was never added leaves the event unchanged.
		_LevelSelectorRef.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(levelSelector_OnSelectionChanged);

		StoreEvents.OnMarketPurchase -= new System.Action<PurchasableVirtualItem, string, Dictionary<string, string>>(onMarketPurchase);
	}
	public void levelSelector_OnSelectionChanged(ScrollSelector SlectorGUIRef)
	{
		if (SlectorGUIRef.SelectedItemRef != null)
		{
			string levelName = SlectorGUIRef.SelectedItemRef.GetComponent<LevelRepresentationGUI>().RepresentedLevel;

			bool owned = LevelOwner.IsLevelOwned(levelName);

			if (owned)
			{
				PlayIcon.color = owned ? GetComponent<Button>().colors.normalColor : GetComponent<Button>().colors.disabledColor;
				_PriceTextRef.gameObject.SetActive(false);
				PlayIcon.gameObject.SetActive(true);
				GetComponent<Button>().interactable = true;
				Animator animator = GetComponent<Animator>();
				if (animator != null)
				{
					animator.enabled = true;
				}
			}
			else
			{
				PlayIcon.gameObject.SetActive(false);
				// A level with an empty store id cannot be bought, so the button is disabled and
				// shows "soon".
				if (_LevelSelectorRef.SelectedLevelRepresentation.SoomlaID == string.Empty)
				{
					GetComponent<Button>().interactable = false;
					_PriceTextRef.gameObject.SetActive(true);
					_PriceTextRef.text = "soon";
					return;
				}
				// get soomla 
				if (!_HidePrice)
				{
					GetComponent<Button>().interactable = true;
					_PriceTextRef.gameObject.SetActive(true);
					VirtualGood animal = (StoreInfo.GetItemByItemId(_LevelSelectorRef.SelectedLevelRepresentation.SoomlaID) as VirtualGood);
					if (animal.PurchaseType is PurchaseWithMarket)
					{
						string price = (animal.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceAndCurrency;
						// When the store gives no localized price string, the numeric price is
						// formatted with two decimals; 0.99 becomes "0.99".
						if (price == string.Empty)
						{
							Debug.LogWarning("No market price available");
							price = (animal.PurchaseType as PurchaseWithMarket).MarketItem.Price.ToString("0.00");
						}

						_PriceTextRef.text = price;
					}
				}
				else
				{
					// show as representential lock level
					Animator animator = GetComponent<Animator>();
					// The animator is stopped and the transform reset, so the button sits still at
					// its anchor as a locked marker.
					if (animator != null)
					{
						animator.enabled = false;
						transform.localScale = Vector3.one;
						transform.localRotation = Quaternion.identity;

						RectTransform r = transform as RectTransform;
						r.sizeDelta = Vector2.zero;
						r.anchoredPosition = Vector2.zero;
					}

					PlayIcon.color = owned ? GetComponent<Button>().colors.normalColor : GetComponent<Button>().colors.disabledColor;
					_PriceTextRef.gameObject.SetActive(false);
					PlayIcon.gameObject.SetActive(true);
					GetComponent<Button>().interactable = false;
				}
			}
		}
	}

	public void StartLevelImmediately()
	{
		// Loads scene index 2 without any ownership check.
		Application.LoadLevel(2);
	}
	public void OnPlayButtonPressed()
	{
		// Ownership is checked against the level name saved in CustomPlayerPrefs, not against the
		// selector's current item.
		string selectedLevel = CustomPlayerPrefs.GetString("SelectedLevel", string.Empty);
		if (LevelOwner.IsLevelOwned(selectedLevel))
		{
			Application.LoadLevel(2);
		}
		else
		{
			Debug.LogError("Buy this level [info - id:" + _LevelSelectorRef.SelectedLevelRepresentation.SoomlaID + " - amount: " + StoreInventory.GetItemBalance(_LevelSelectorRef.SelectedLevelRepresentation.SoomlaID) + "], dude, it's so cash");
			BuySelectedLevel();
		}
	}

	private void BuySelectedLevel()
	{
		string soomlaId = _LevelSelectorRef.SelectedLevelRepresentation.SoomlaID;
		// The level name is kept for onMarketPurchase, which runs later and unlocks that name.
		_LevelToUnlock = _LevelSelectorRef.SelectedLevel;

		// The handler is subscribed before BuyItem so the purchase event is caught; the handler
		// unsubscribes itself.
		StoreEvents.OnMarketPurchase += new System.Action<PurchasableVirtualItem, string, Dictionary<string, string>>(onMarketPurchase);

		StoreInventory.BuyItem(soomlaId);

		PlayableLevelList playableLevels = FindObjectOfType<PlayableLevelList>();

		PurchaseCanvas.SetupElements(Localization.GetLocalization(playableLevels.GetLevelByName(_LevelSelectorRef.SelectedLevel).LocalizedName), _LevelSelectorRef.SelectedLevelRepresentation.GetComponentInChildren<Image>().sprite);
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		Debug.LogError("OnMarket purchase event");
		PurchaseCanvas.DisplayCanvas();
		LevelOwner.UnlockLevel(_LevelToUnlock);

		// The selected index is saved and assigned again so the selector stays on the bought level
		// after refreshing.
		int sel = _LevelSelectorRef.SelectedItemIndex;
		CustomPlayerPrefs.SetEntry("SelectedLevelIndex", sel);

		StoreEvents.OnMarketPurchase -= new System.Action<PurchasableVirtualItem, string, Dictionary<string, string>>(onMarketPurchase);

		_LevelSelectorRef.SelectedItemIndex = sel;
		// InitialScroll and OnEnable are reached by name, so they must keep these exact names on
		// the selector's type or these calls will not reach them.
		_LevelSelectorRef.StartCoroutine("InitialScroll");
		_LevelSelectorRef.Invoke("OnEnable", 0.1f);
		// RefreshSelected re-runs the selection handlers, this button's included, so it switches
		// to the play state for the now owned level.
		_LevelSelectorRef.RefreshSelected();

		PlayableLevelList playableLevels = FindObjectOfType<PlayableLevelList>();
		if (playableLevels != null)
		{
			int amount = 0;
			string[] names = playableLevels.GetLevelNames();
			foreach (string item in names)
			{
				PlayableLevelList.Level l = playableLevels.GetLevelByName(item);
				if (l.LocalizedName > -1)
					amount++;
			}

			// Once all listed levels are owned, the button hides, and so does the parent of the
			// selector's LevelNameHolder.
			if (amount == LevelOwner.OwnedLevels.Count)
			{
				gameObject.SetActive(false);
				LevelNameHolder name = GetComponentInParent<TravelSelectorHolder>().GetComponentInChildren<LevelNameHolder>();
				if (name != null)
				{
					name.transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}
}
