using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class ExitProptEscapeKeyHandler : EscapeKeyHandler
{
    [SerializeField]
    private Canvas _ExitPromptRef;

    public override void EscapeKeyHandler_OnEscapePressed()
    { _ExitPromptRef.enabled = true; }
}

public class IngameEscapeKeyHandler : EscapeKeyHandler
{
    [SerializeField]
    private GameControlGUI _PostGameCanvasRef;

    public override void EscapeKeyHandler_OnEscapePressed()
    {
        AvatarController AvatarRef = FindObjectOfType<AvatarController>();   
        if (AvatarRef != null)
        {
            if (AvatarRef.Jumped)
            {
                _PostGameCanvasRef.RestartGame();
            }
            else
            {
                _PostGameCanvasRef.BackToMenu();
            }
        }
    }
}

public class HideAfterJump : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<AvatarController>().OnJump += HideAfterJump_OnJump;
    }

    void OnDestroy()
    {
        UnsubscribeFromJump();
    }

    void HideAfterJump_OnJump(Vector2 jumpForce)
    { gameObject.SetActive(false);
        UnsubscribeFromJump();
    }

    void UnsubscribeFromJump()
    {
        AvatarController AvatarRef = FindObjectOfType<AvatarController>();
        if (AvatarRef != null)
        {
            AvatarRef.OnJump -= HideAfterJump_OnJump;
        }
    }
}

[RequireComponent(typeof(Text))]
public class HighScoreText : MonoBehaviour
{
    void OnEnable()
    {
        int HighScore = CustomPlayerPrefs.GetInt("HighScore", 0);
        ScoreTracker Tracker = FindObjectOfType<ScoreTracker>();

        GetComponent<LocalizedLabelGUI>().SetVariables(new LocalizationVariablePair("score", ScoreTracker.FormatScoreString(HighScore)));


        gameObject.SetActive(Tracker.CurrentScore < HighScore);
    }

    void Start()
    { }

    void Update()
    { }
}

public class IAPProductRepresentation : MonoBehaviour
{
    [SerializeField]
    public GameObject _TickReference;
    public string ProductID;
    public int LocalizedName;

    public bool IsOwned
        {
            get
            {
                if(VirtualItemRef is VirtualCurrencyPack)
                {
                    return false;
                }
                return StoreInventory.GetItemBalance(ProductID) > 0;
            }
        }

    public VirtualItem VirtualItemRef
    {
        get { return StoreInfo.GetItemByItemId(ProductID); }
    }

    public string Name
    {
        get { return VirtualItemRef.Name; }
    }

    public string Description
    {
        get { return VirtualItemRef.Description; }
    }

    public bool IsMarketPurchase
    {
        get { return StoreInfo.GetPurchasableItemWithProductId(ProductID).PurchaseType is PurchaseWithMarket; }
    }

    PurchaseWithMarket _MarketPurchase
    {
        get { return (StoreInfo.GetItemByItemId(ProductID) as PurchasableVirtualItem).PurchaseType as PurchaseWithMarket; }
    }

    public string PriceAndCurrency
    {
        get
        {
            string PriceText = _MarketPurchase.MarketItem.MarketPriceAndCurrency;
            if (PriceText == string.Empty)
            {
                PriceText = _MarketPurchase.MarketItem.Price.ToString("0.00");
            }
            return PriceText;
        }
    }

    void Start()
    {
        if (!SoomlaStore.Initialized)
        {
            StoreEvents.OnSoomlaStoreInitialized += new StoreEvents.Action(InitTick);
        }
        else
        {
            InitTick();
        }
        StoreEvents.OnItemPurchased += onItemPurchased;
    }

    void OnDestroy()
    {
        StoreEvents.OnSoomlaStoreInitialized -= new StoreEvents.Action(InitTick);
        StoreEvents.OnItemPurchased -= onItemPurchased;
    }

    void InitTick()
    {
        if (_TickReference != null)
        {
            _TickReference.SetActive(IsOwned);
        }
    }

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        InitTick();
        Coin.DoubleChecked = false;
    }
}

public class MenuWindowHandler : MonoBehaviour
{
    [SerializeField]
    private ShopHolderGUI _ShopWindowRef;
    [SerializeField]
    private AnimalSelectorGUI _AnimalWindowRef;
    [SerializeField]
    private GameObject _TravelWindowRef;
    [SerializeField]
    private GameObject _BonusWindowRef;
    [SerializeField]
    private bool _CanOverwriteCanvasRef;
    private GameObject _ActiveWindow;
    [SerializeField]
    private GameObject _LeftButtonRef;
    [SerializeField]
    private GameObject _RightButtonRef;
    [SerializeField]
    private GameObject _CenterButtonRef;
    [SerializeField]
    private Sprite[] AnimalSprites;
    [SerializeField]
    private Sprite[] ShopSprites;
    [SerializeField]
    private Sprite[] TravelSprites;
    [SerializeField]
    private RectTransform LeftPos;
    [SerializeField]
    private RectTransform CenterPos;
    [SerializeField]
    private RectTransform RightPos;
    [SerializeField]
    private RectTransform SelectedIndicator;
    private GameObject CurrentWindow;
    private GameObject[] Windows;
    [SerializeField]
    private GameObject[] Buttons;
    [SerializeField]
    private List<GameObject> ButtonsToHideWhenActive;
    [SerializeField]
    private bool HandleButtonsWithoutReference;

    void Start()
    {
        if (_CanOverwriteCanvasRef)
        {
            SettingsUI.AlwaysVisible = gameObject;
        }
    }

    void OnEnable()
    {
        if(CurrentWindow != null && !string.IsNullOrEmpty(CurrentWindow.name) && CurrentWindow.name.ToLower().Contains("shop"))
        {
            foreach(Animator AnimRef in GetComponentsInChildren<Animator>())
                AnimRef.SetTrigger("cheat");
        }
    }

    void OnGUI()
    {
        if (Input.GetKey(KeyCode.F12) && GUI.Button(new Rect(0f, 0f, 200f, 100f), "Reset Playerprefs"))
            {
                PlayerPrefs.DeleteAll();
                CustomPlayerPrefs.DeleteAll();
                Application.Quit();
            }
    }

    public void OnWindowSelectedButtonPressed(GameObject source)
    {
        SelectionSound.CanvasActivation = true;
        WindowActivationButton button = source.GetComponent<WindowActivationButton>();
        if (!HandleButtonsWithoutReference)
        {
            if (button == null || button.ActivatedWindow.activeSelf)
            {
                return;
            }
            CurrentWindow = button.ActivatedWindow;
            SettingsUI.Source = CurrentWindow;
            HideAllWindows();
            button.ActivatedWindow.SetActive(true);
            button.ActivatedWindow.GetComponent<Canvas>().enabled = true;
            Animator ButtonAnim = button.GetComponent<Animator>();
            if (ButtonAnim != null)
            {
                ButtonAnim.Play("TabButtonPop");
            }
        }
            bool IsReferenceInRemove = ButtonsToHideWhenActive.Contains(source);
            if (IsReferenceInRemove)
            {
                Animator TempAnim = source.GetComponent<Animator>();
                if (TempAnim != null)
                {
                    TempAnim.Play("DisableButton");
                }
                SelectedIndicator.gameObject.SetActive(false);
            }
            else
            {
                foreach (GameObject BottomButton in ButtonsToHideWhenActive)
                {
                    if (BottomButton != source)
                    {
                        Animator BottomButtonAnim = BottomButton.GetComponent<Animator>();
                        if(BottomButtonAnim != null)
                        {
                            if (!BottomButtonAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                            {
                                BottomButtonAnim.Play("RestoreButton");
                            }
                        }
                    }
                }
                SelectedIndicator.gameObject.SetActive(true);
                SelectedIndicator.transform.position = source.transform.position;
                Animator AnimRef = SelectedIndicator.GetComponent<Animator>();
                if (AnimRef != null)
                {
                    Animator SourceAnimRef = source.GetComponent<Animator>();
                    if(SourceAnimRef != null && SourceAnimRef.enabled)
                        AnimRef.Play("TabButtonPop");
                }
            }
    }

    void ShuffleButtonWindows()
    {
        GameObject SwapButton = _CenterButtonRef;
        if (CurrentWindow == _LeftButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow)
        {
            SwapButton = _LeftButtonRef;
        }
        else if (CurrentWindow == _RightButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow)
        {
            SwapButton = _RightButtonRef;
        }
        GameObject TempWindow = _CenterButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow;
        _CenterButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow = CurrentWindow;
        SwapButton.GetComponent<WindowActivationButton>().ActivatedWindow = TempWindow;
    }

    void SetButtonImages()
    {
        foreach (GameObject ButtonRef in Buttons)
        {
            GameObject ButtonWindow = ButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow;
            ButtonRef.GetComponent<Image>().sprite = ButtonWindow.GetComponent<WindowButtonShuffler>().ActiveSprites[ButtonWindow == CurrentWindow ? 1 : 0];
        }
    }

    public void HideAllWindows()
    {
        _ShopWindowRef.gameObject.SetActive(false);
        _AnimalWindowRef.gameObject.SetActive(false);
        _TravelWindowRef.gameObject.SetActive(false);
        _BonusWindowRef.gameObject.SetActive(false);
    }
}

public class ProductInfoGUI : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<ShopHolderGUI>().OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(ProductInfoGUI_OnSelectionChanged);
        SetInfoActivity("coin_pack_id");
    }

    void OnDestroy()
    {
        ShopHolderGUI Holder = FindObjectOfType<ShopHolderGUI>();
        if (Holder != null)
        {
            Holder.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(ProductInfoGUI_OnSelectionChanged);
        }
    }

    void ProductInfoGUI_OnSelectionChanged(ScrollSelector SelectorGUIRef)
    { IAPProductRepresentation IAPRepresentation = SelectorGUIRef.SelectedItemRef.GetComponent<IAPProductRepresentation>();
        string InfoName = string.Empty;
        if (IAPRepresentation != null)
        {
            InfoName = SelectorGUIRef.SelectedItemRef.GetComponent<IAPProductRepresentation>().ProductID;
        }
        SetInfoActivity(InfoName);
    }

    void SetInfoActivity(string infoName)
    {
        foreach (Transform Child in transform)
        {
            Child.gameObject.SetActive(Child.name == infoName);
        }
    }
}

[RequireComponent(typeof(Text))]
public class ProductNameHolder : MonoBehaviour
{
    [SerializeField]
    private Text _TextRef;
    [SerializeField]
    private ShopHolderGUI _ShopHolderRef;

    void Start()
    {
        _TextRef = _TextRef == null ? GetComponent<Text>() : _TextRef;
        _ShopHolderRef = _ShopHolderRef == null ? FindObjectOfType<ShopHolderGUI>() : _ShopHolderRef;
        _ShopHolderRef.OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderRef_OnSelectionChanged);
        _TextRef.text = "1000 Coins";
    }

    void OnDestroy()
    { _ShopHolderRef.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderRef_OnSelectionChanged);
    }

    void _ShopHolderRef_OnSelectionChanged(ScrollSelector SlectorGUIRef)
    {
        IAPProductRepresentation IAPRepresentation = SlectorGUIRef.SelectedItemRef.GetComponent<IAPProductRepresentation>();
        _TextRef.GetComponent<LocalizedLabelGUI>().SetLocalization(IAPRepresentation.LocalizedName);
    }
}

[RequireComponent(typeof(Button))]
public class PurchaseButton : MonoBehaviour
{
    [SerializeField]
    private ShopHolderGUI _ShopHolderGUIRef;
    [SerializeField]
    private Button _ButtonRef;
    [SerializeField]
    private Text _TextRef;

    void Start()
    {
        _ShopHolderGUIRef = _ShopHolderGUIRef != null ? _ShopHolderGUIRef : FindObjectOfType<ShopHolderGUI>();
        _ShopHolderGUIRef.OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderGUIRef_OnSelectionChanged);
        _ButtonRef = _ButtonRef != null ? _ButtonRef : GetComponent<Button>();
        _TextRef = _TextRef != null ? _TextRef : GetComponentInChildren<Text>();
        _ShopHolderGUIRef_OnSelectionChanged(_ShopHolderGUIRef);
    }

    void OnDestroy()
    { _ShopHolderGUIRef.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderGUIRef_OnSelectionChanged);
    }

    void _ShopHolderGUIRef_OnSelectionChanged(ScrollSelector SelectorGUIRef)
    { if (_ShopHolderGUIRef.SelectedIAPRepresentation.IsOwned)
        {
            _TextRef.text = "Owned";
            _ButtonRef.interactable = false;
        }
        else
        {
            _TextRef.text = _ShopHolderGUIRef.SelectedIAPRepresentation.PriceAndCurrency;
            _ButtonRef.interactable = true;
        }
    }
}

public class ShopHolderGUI : ScrollSelector
{
    private InterstitalAdHandler _interstitialRef;

    public IAPProductRepresentation SelectedIAPRepresentation
    {
        get { return SelectedItemRef.GetComponent<IAPProductRepresentation>(); }
    }

    public VirtualItem SelectedVirtualItem
    {
        get { return SelectedItemRef.GetComponent<IAPProductRepresentation>().VirtualItemRef; }
    }

    void Start()
    {
        if(SoomlaStore.Initialized)
            InitItems(false);
        else
        {
            StoreEvents.OnSoomlaStoreInitialized += new StoreEvents.Action(onSoomlaStoreInitialized);
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            SoomlaStore.Initialize(new FallOfCutieStoreAssets());
        }
    }

    void OnDestroy()
    {
        StoreEvents.OnSoomlaStoreInitialized -= new StoreEvents.Action(onSoomlaStoreInitialized);
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
    }

    public void onSoomlaStoreInitialized()
    {
        Debug.LogWarning("Late INIT");
        InitItems(false);
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        Debug.LogError("onMarketPurchase shop");
            if (pvi is VirtualCurrencyPack)
            {
            }
            else
            {
                Debug.LogError("Not currency pack market purchased");
            }
    }

    public void BuySelectedItem()
    {
        if (SelectedIAPRepresentation.IsOwned) return;

        Debug.LogWarning("Buy Item - not owned");
        StoreInventory.BuyItem(SelectedVirtualItem.ItemId);
        PurchaseCanvas.SetupElements(Localization.GetLocalization(SelectedIAPRepresentation.LocalizedName), SelectedIAPRepresentation.GetComponentInChildren<Image>().sprite);
    }
}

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

            base.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            base.transform.parent.gameObject.SetActive(false);
        }

    }
}

[AddComponentMenu("Scripts/GUI/Localization/Localized Label GUI")]
public class LocalizedLabelGUI : MonoBehaviour
{
    UnityEngine.UI.Text _Text;
    [SerializeField]
    LocalizationVariablePair[] _Variables;
    [SerializeField]
    int _LocalizationNumber = -1;

    void Start()
    {
        _Text = GetComponent<UnityEngine.UI.Text>();
        OnLocalizationChange();
        Localization.Subscribe(OnLocalizationChange);
    }

    void OnDestroy()
    {
        Localization.Unsubscribe(OnLocalizationChange);
    }

    public void SetLocalization(int LocalizationNumber)
    {
        _LocalizationNumber = LocalizationNumber;
        _Variables = new LocalizationVariablePair[0];
        OnLocalizationChange();
    }

    public void SetLocalization(int LocalizationNumber, params LocalizationVariablePair[] Variables)
    {
        _LocalizationNumber = LocalizationNumber;
        _Variables = Variables;
        OnLocalizationChange();
    }
    
    public void SetVariables(params LocalizationVariablePair[] Variables)
    {
        _Variables = new LocalizationVariablePair[0];
        _Variables = Variables;
        OnLocalizationChange();
    }

    /// <summary>
    /// Called whenever the language is changed or the component is initialized.
    /// </summary>
    public void OnLocalizationChange() 
    {
        if(_Text == null)
            _Text = GetComponent<UnityEngine.UI.Text>();

        // Sanity check
        if(_LocalizationNumber < 0) return;

        if(_Text != null)
        {
            if(_Variables.Length > 0)
                _Text.text = Localization.GetLocalization(_LocalizationNumber, _Variables);
            else
                _Text.text = Localization.GetLocalization(_LocalizationNumber);
        }
    }

    /// <summary>
    /// The number in the localization that the visual component corresponds to.
    /// </summary>
    public int LocalizationNumber
    {
        get { return _LocalizationNumber; }
    }

    /// <summary>
    /// Cached reference to the text component.
    /// </summary>
    public UnityEngine.UI.Text TextComponent
    {
        get
        {
            if(_Text == null)
                _Text = GetComponent<UnityEngine.UI.Text>();
            return _Text;
        }
    }
}

public class MenuButtons : MonoBehaviour
{
    void Start()
    { }

    void Update()
    { }

    public void PlayGame()
    { PlayableAnimalList.Animal SelectedAnimal = FindObjectOfType<AnimalSelectorGUI>().SelectedAnimal;
        if (AnimalIAPHandler.IsSelectedAnimalOwned()
            || (!string.IsNullOrEmpty(SelectedAnimal.SoomlaID) && SelectedAnimal.SoomlaID.Contains("marco") && CustomPlayerPrefs.GetInt("GamesPlayed", 0) >= 10))
        {
            Application.LoadLevel(2);
        }
        else if(!string.IsNullOrEmpty(SelectedAnimal.SpecialCondition) && !SelectedAnimal.SoomlaID.Contains("marco"))
        {
            SettingsUI[] UIs = Resources.FindObjectsOfTypeAll<SettingsUI>();
            if(UIs != null && UIs.Length > 0)
            {
                UIs[0].OnSocialButtonPressed();
            }
        }
    }
}

public class MenuTutorial : MonoBehaviour
{
    public void Start()
    { BannerAdHandler Banner = FindObjectOfType<BannerAdHandler>();
        if (Banner != null)
            Banner.DestroyBannerAd();

        int XP = CustomPlayerPrefs.GetInt("Experience", 0);
        if (XP == 1)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            CustomPlayerPrefs.SetEntry("Experience", 1);
            CustomPlayerPrefs.SetEntry("FirstStart", false);
        }
    }
}

public class NotificationHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject SoClosePackageNotification;
    [SerializeField]
    private GameObject PackageNotification;
    [SerializeField]
    private GameObject RateUSNotification;
    [SerializeField]
    private List<GameObject> SelfMarketing;
    [SerializeField]
    private List<GameObject> IdleNotifications;
    private static int Counter;
    [SerializeField]
    private static RatingStatuses _RatingStatus = (RatingStatuses)(-1);
    private static int Idles = 0;

    public bool LockNotifications { get; set; }

    public static RatingStatuses RatingStatus
    {
        get
        {
            if (!PlayerPrefs.HasKey("RatingStatus"))
            {
                CustomPlayerPrefs.SetEntry("RatingStatus", RatingStatuses.TOO_SOON.ToString());
                _RatingStatus = RatingStatuses.TOO_SOON;
                return RatingStatuses.TOO_SOON;
            }
            if (_RatingStatus < 0)
            {
                CustomPlayerPrefs.SetEntry("RatingStatus", PlayerPrefs.GetString("RatingStatus"));
                _RatingStatus = (RatingStatuses)System.Enum.Parse(typeof(RatingStatuses), PlayerPrefs.GetString("RatingStatus"));
            }
            return _RatingStatus;
        }
        set
        {
            _RatingStatus = value;
            CustomPlayerPrefs.SetEntry("RatingStatus", value.ToString());
        }
    }

    void Start()
    {
        if (_RatingStatus == RatingStatuses.PENDING)
            _RatingStatus = RatingStatuses.TOO_SOON; //reset on game start;
        CheckForEvents();
        CoinOwner.OnCoinAmountChanged += CoinOwner_OnCoinAmountChanged;
        if (RatingStatus != RatingStatuses.RATED)
        {

            if (Counter > 1)
            {
                RatingStatus = RatingStatuses.PENDING;
            }
            else
                Counter++;
        }
    }

    void OnDestroy()
    { CoinOwner.OnCoinAmountChanged -= CoinOwner_OnCoinAmountChanged;
    }

    void OnEnable()
    { CheckForEvents();
    }

    void CoinOwner_OnCoinAmountChanged(int newAmount, CoinOwner owner)
    { CheckForEvents();
    }

    public void CheckForEvents()
    {
        if (LockNotifications)
            return;
        if (SoClosePackageNotification == null)
            return;

        CloseAllNotifications();

        if (CoinOwner.Coins >= 500)
        {
            this.PackageNotification.SetActive(true);
            return;
        }

        if (CoinOwner.Coins > 450)
        {
            SoClosePackageNotification.SetActive(true);
        }
        else if (RatingStatus == RatingStatuses.PENDING)
        {
            RateUSNotification.SetActive(true);
        }
        else if (Idles > 0 && (RatingStatus == RatingStatuses.RATED || RatingStatus == RatingStatuses.DISCARDED))
        {
            SelfMarketing[UnityEngine.Random.Range(0, SelfMarketing.Count)].SetActive(true);
        }
        else
        {
            Idles++;
            IdleNotifications[UnityEngine.Random.Range(0, IdleNotifications.Count)].SetActive(true);
        }
    }

    public void CloseAllNotifications()
    {
        if (SoClosePackageNotification != null)
            SoClosePackageNotification.SetActive(false);
        if (this.PackageNotification != null)
            this.PackageNotification.SetActive(false);
        if (RateUSNotification != null)
            RateUSNotification.SetActive(false);
        if (SelfMarketing != null)
        {
            foreach (GameObject Notification in SelfMarketing)
                Notification.SetActive(false);
        }
        if (IdleNotifications != null)
        {
            foreach (GameObject Notification in IdleNotifications)
                Notification.SetActive(false);
        }
    }

    public enum RatingStatuses
    {
        TOO_SOON = 0,
        PENDING = 1,
        DISCARDED = 2,
        RATED = 3,
    }
}

public class PackageNotification : MonoBehaviour
{
    [SerializeField]
    private GameObject PackageOpenPrefab;

    public void BuyPackage()
    {
        NotificationHandler Handler = FindObjectOfType<NotificationHandler>();
        if (Handler != null)
        {
            Handler.LockNotifications = true;
        }
        CoinOwner.Coins -= 500;
        StartPackageOpening();
    }

    public void StartPackageOpening()
    {
        Instantiate<GameObject>(PackageOpenPrefab);
    }
}
