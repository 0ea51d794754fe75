/*
 * Drives the buy/play button for the animal picked in an AnimalSelectorGUI, using the Soomla store
 * for ownership and prices. One frame after start it initializes the store if needed and
 * subscribes to the store-initialized, market-purchase and selection-changed events. It then
 * refreshes the button for the current selection. Each refresh shows a play icon for owned
 * animals, a progress text or social icon for animals with a special unlock condition, and
 * otherwise the store price, or a disabled play icon when prices are hidden. A finished market
 * purchase unlocks the animal, shows the purchase canvas and rebuilds the selector rows with the
 * same selection kept.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla.Store;

public class AnimalIAPHandler : MonoBehaviour
{
    /// <summary>
    /// Sprites swapped into _PlayIconRef by state: the play sprite for owned or unlocked animals,
    /// and one sprite per matching social special condition.
    /// </summary>
    [System.Serializable]
    private struct ActionSprites
    {
        public Sprite PlaySprite;
        public Sprite FacebookSprite;
        public Sprite GoogleSprite;
        public Sprite TwitterSprite;
    }
    /// <summary>
    /// When true, an unowned animal with no special condition shows a non-interactable play icon
    /// instead of a price, and an empty selection hides the button's GameObject.
    /// </summary>
    [SerializeField]
    private bool _HidePrices;

    [SerializeField]
    private ActionSprites _ActionSprites;

    AnimalSelectorGUI _AnimalSelectorGUIRef;
    /// <summary>
    /// Lazily caches the first AnimalSelectorGUI in the scene and searches again whenever the cache
    /// compares equal to null, which for Unity objects includes a destroyed selector.
    /// </summary>
    AnimalSelectorGUI AnimalSelectorGUI
    {
        get
        {
            if (_AnimalSelectorGUIRef == null)
            {
                _AnimalSelectorGUIRef = FindObjectOfType<AnimalSelectorGUI>();
            }
            return _AnimalSelectorGUIRef;
        }
    }

    [SerializeField]
    Text _TextRef = null;

    /// <summary>
    /// Filled from a child Button in AfterSoomlaInitialization; the selection handler uses it
    /// without a null check, so that setup must come before any refresh.
    /// </summary>
    Button _ButtonRef = null;

    [SerializeField]
    Image _PlayIconRef;


    /// <summary>
    /// Written only on the branch that shows a market price, holding the item ID whose price is on
    /// the label.
    /// </summary>
    string _SelectedSoomlaID = null;



    /// <summary>
    /// Defers initialization by one frame, so the FindObjectOfType calls below run after the rest
    /// of the scene has started.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        Initialize();
    }

    void Awake()
    {
       
    }

    /// <summary>
    /// Detaches the three handlers added in AfterSoomlaInitialization; removing a handler that was
    /// never added leaves a C# event unchanged.
    /// </summary>
    void OnDestroy()
    {
        StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
        if (FindObjectOfType<AnimalSelectorGUI>() != null)
        {
            FindObjectOfType<AnimalSelectorGUI>().OnAnimalSelectionChanged -= AnimalIAPHandler_OnAnimalSelectionChanged;
        }
    }

    /// <summary>
    /// Both branches go on to AfterSoomlaInitialization; the store assets are registered only when
    /// the store is not yet initialized.
    /// </summary>
    void Initialize()
    {
        if (!SoomlaStore.Initialized)
        {
            SoomlaStore.Initialize(new FallOfCutieStoreAssets());
            AfterSoomlaInitialization();
        }
        else
        {
            AfterSoomlaInitialization();
        }
       

    }

    /// <summary>
    /// Subscribing happens after Initialize, so a store-initialized event raised before this point
    /// is missed; StartSetup makes up for that by calling the handler directly.
    /// </summary>
    void AfterSoomlaInitialization()
    {
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
       
        // Requires an AnimalSelectorGUI in the scene at this point, or the subscription throws.
        FindObjectOfType<AnimalSelectorGUI>().OnAnimalSelectionChanged += AnimalIAPHandler_OnAnimalSelectionChanged;
        _ButtonRef = GetComponentInChildren<Button>();
        StartCoroutine(StartSetup());
    }


    IEnumerator StartSetup()
    {
        onSoomlaStoreInitialized();
        yield return new WaitForSeconds(0.05f);
    }

    public void onSoomlaStoreInitialized()
    {
        AnimalIAPHandler_OnAnimalSelectionChanged(FindObjectOfType<AnimalSelectorGUI>());
    }


    /// <summary>
    /// Sets the button, icon and text for the selected animal in a fixed order of cases: no
    /// selection, owned, special condition, then hidden prices or market price.
    /// </summary>
    void AnimalIAPHandler_OnAnimalSelectionChanged(AnimalSelectorGUI animalSlectorGUIRef)
    {
        if (AnimalSelectorGUI == null)
        {
            Debug.Log("Niche sds");
            return;
        }
        PlayableAnimalList.Animal animal = animalSlectorGUIRef.SelectedAnimal;
        // no animal selected
        if (string.IsNullOrEmpty(animal.Name))
        {
            _ButtonRef.interactable = false;
            if (_HidePrices)
            {
                _ButtonRef.gameObject.SetActive(false);
            }
        }
        else
        {
            // An owned animal re-enables any Animator and shows the play icon in the button's
            // normal tint, with the button visible and clickable.
            if (IsAnimalOwned(animal.SoomlaID)) // if owned
            {
                Animator anim = GetComponent<Animator>();
                if (anim != null)
                {
                    anim.enabled = true;
                }
            
                _TextRef.gameObject.SetActive(false);
                _PlayIconRef.gameObject.SetActive(true);
                _PlayIconRef.sprite = _ActionSprites.PlaySprite;
                _ButtonRef.interactable = true;
                _ButtonRef.gameObject.SetActive(true);
                _PlayIconRef.color = _ButtonRef.colors.normalColor;
            }
            else
            {
                // With prices hidden, the Animator is stopped and the transform reset to unit
                // scale, no rotation and zero size and position, restoring a rest pose the
                // animation may have moved; the icon takes the disabled tint.
                if (_HidePrices)
                {
                    Animator anim = GetComponent<Animator>();
                    if (anim != null)
                    {
                        anim.enabled = false;
                        this.transform.localScale = Vector3.one;
                        this.transform.localRotation = Quaternion.identity;
                        var trans = (this.transform as RectTransform);
                        trans.sizeDelta = Vector2.zero;
                        trans.anchoredPosition = Vector2.zero;
                    }
                    _PlayIconRef.color = _ButtonRef.colors.disabledColor;
                }
                
                // A special condition replaces the price. A condition string matching no case
                // leaves only the text hidden and the icon shown.
                if (!string.IsNullOrEmpty(animalSlectorGUIRef.SelectedAnimal.SpecialCondition))
                {
                    _TextRef.gameObject.SetActive(false);
                    _PlayIconRef.gameObject.SetActive(true);
                    switch (animalSlectorGUIRef.SelectedAnimal.SpecialCondition)
                    {
                        // Example: with GamesPlayed at 7 the label reads "Played", "7/10", "Games"
                        // on three lines and the button is not clickable; at 10 or more the play
                        // icon appears and the button becomes clickable.
                        case "10Games":
                            int gamesPlayed = CustomPlayerPrefs.GetInt("GamesPlayed", 0);
                            if (gamesPlayed >= 10)
                            {
                                _TextRef.gameObject.SetActive(false);
                                _PlayIconRef.sprite = _ActionSprites.PlaySprite;
                                _ButtonRef.interactable = true;
                                _PlayIconRef.color = _ButtonRef.colors.normalColor;
                            }
                            else
                            {
                                _ButtonRef.interactable = false;
                                _PlayIconRef.gameObject.SetActive(false);
                                _TextRef.gameObject.SetActive(true);
                                _TextRef.text = "Played\n" + gamesPlayed + "/10\nGames";
                            }

                            break;
                        // The social conditions keep the button visible and clickable, and differ
                        // only in which network sprite they show.
                        case "TwitterFollow":
                            _ButtonRef.gameObject.SetActive(true);
                            _ButtonRef.interactable = true;
                            _TextRef.GetComponent<Text>().enabled = true;
                            _PlayIconRef.color = _ButtonRef.colors.normalColor;
                            _PlayIconRef.sprite = _ActionSprites.TwitterSprite;
                            break;
                        case "GooglePlusOne":
                            _ButtonRef.gameObject.SetActive(true);
                            _ButtonRef.interactable = true;
                            _TextRef.GetComponent<Text>().enabled = true;
                            _PlayIconRef.color = _ButtonRef.colors.normalColor;
                            _PlayIconRef.sprite = _ActionSprites.GoogleSprite;
                            break;
                        case "FacebookLike":
                            _ButtonRef.gameObject.SetActive(true);
                            _ButtonRef.interactable = true;
                            _TextRef.GetComponent<Text>().enabled = true;
                            _PlayIconRef.color = _ButtonRef.colors.normalColor;
                            _PlayIconRef.sprite = _ActionSprites.FacebookSprite;
                            break;
                    }
                }
                else
                {
                    // With prices hidden, the play sprite is shown but the button stays
                    // non-interactable.
                    if (_HidePrices)
                    {
                        _PlayIconRef.sprite = _ActionSprites.PlaySprite;
                        _TextRef.gameObject.SetActive(false);
                        _ButtonRef.interactable = false;
                    }
                    else
                    {
                        _PlayIconRef.gameObject.SetActive(false);
                        _TextRef.gameObject.SetActive(true);
                        _SelectedSoomlaID = animalSlectorGUIRef.SelectedAnimal.SoomlaID;
                        VirtualGood good = StoreInfo.GetItemByItemId(_SelectedSoomlaID) as VirtualGood;
                        // Only goods bought through the market get a price label and a clickable
                        // button; other purchase types leave both as they were.
                        if (good.PurchaseType is PurchaseWithMarket)
                        {
                            string price = (good.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceAndCurrency;
                            // Falls back to the numeric price when the store gives no localized
                            // price string; for example, 1.5 is shown as "1.50".
                            if (price == string.Empty)
                            {
                                price = (good.PurchaseType as PurchaseWithMarket).MarketItem.Price.ToString("0.00");
                            }
                            _ButtonRef.interactable = true;
                            _TextRef.text = price;
                        }


                    }
                }

			}
		}
    }

	/// <summary>
	/// Handles the store's market-purchase event. It maps the purchased item ID back to an animal
	/// and unlocks it, where an empty Name means no match. It then shows the purchase canvas
	/// whether or not an animal was found.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        // we can unlcock an animal here then because we are sure that this animal was fully purchased.
		PlayableAnimalList animalList = FindObjectOfType<PlayableAnimalList>();
        if (animalList != null)
        {
            PlayableAnimalList.Animal animal = animalList.GetAnimalBySoomlaID(pvi.ItemId);
            if (!string.IsNullOrEmpty(animal.Name))
            {
                AnimalOwner.UnlockAnimal(animal.Name);
            }
        }
        PurchaseCanvas.DisplayCanvas();
        
        // StartCoroutine needs an active GameObject, so the row rebuild is skipped when this
        // object is inactive.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(afterPurchase());
        }
     
    }

    /// <summary>
    /// Flags every other selector under the same root, inactive ones included, to refresh when
    /// enabled. It then rebuilds this selector's rows across frames: it saves the index, rebuilds,
    /// restores the index and scrolls to it, with an end-of-frame wait between steps.
    /// </summary>
    IEnumerator afterPurchase()
    {
        AnimalSelectorGUI[] aSelectors = transform.root.GetComponentsInChildren<AnimalSelectorGUI>(true);
        foreach (AnimalSelectorGUI aSelector in aSelectors)
        {
            if (aSelector != AnimalSelectorGUI)
            {
                aSelector.RefreshOnEnable = true;
            }
        }
        int selectedAnimal = AnimalSelectorGUI.SelectedAnimalIndex;
        yield return new WaitForEndOfFrame();
        AnimalSelectorGUI.InitAnimalRows(true, true);
        yield return new WaitForEndOfFrame();
        AnimalSelectorGUI.SelectedAnimalIndex = selectedAnimal;
        yield return new WaitForEndOfFrame();
        AnimalSelectorGUI.ScrollToAnimal(selectedAnimal);
    }



    /// <summary>
    /// Owned animals and animals with a special condition return early, so only plain store animals
    /// reach the purchase call.
    /// </summary>
    public void BuySelectedAnimal()
    {
        if (IsSelectedAnimalOwned() || !string.IsNullOrEmpty(AnimalSelectorGUI.SelectedAnimal.SpecialCondition))
        {
            return;
        }

		string animalID = AnimalSelectorGUI.SelectedAnimal.SoomlaID;
        // Item IDs containing "marco" are never sent to the store.
        if (!animalID.Contains("marco"))
        {
            // Only asks the store to buy; the unlock happens later in onMarketPurchase, while the
            // purchase canvas is filled now with the localized name and image.
            StoreInventory.BuyItem(animalID);
            AnimalSelectorGUI animalGUI = FindObjectOfType<AnimalSelectorGUI>();
            if (animalGUI != null)
            {
                PurchaseCanvas.SetupElements(Localization.GetLocalization(animalGUI.SelectedAnimal.LocalizedName), animalGUI.SelectedAnimal.Image);
            }
        }
    }

    /// <summary>
    /// Uses the first AnimalSelectorGUI found, so one must exist in the scene.
    /// </summary>
    public static bool IsSelectedAnimalOwned()
    {
        AnimalSelectorGUI _selectorRef = FindObjectOfType<AnimalSelectorGUI>();
        return IsAnimalOwned(_selectorRef.SelectedAnimal.SoomlaID);

    }

	/// <summary>
	/// Returns false until the store is initialized or when the ID is null or empty; otherwise an
	/// animal counts as owned when its balance is at least one.
	/// </summary>
	public static bool IsAnimalOwned(string animalID)
	{
        if (SoomlaStore.Initialized && !string.IsNullOrEmpty(animalID))
        {
            return StoreInventory.GetItemBalance(animalID) > 0;
        }
        return false;
	}




}
