/*
 * Shows one animal entry in a selection list: its sprite, its weight, and either a price, a
 * special-condition icon or a games-played progress fill. InitAnimalRepresentation must be called
 * first, because it stores the animal that UpdateColors reads and subscribes to store purchase
 * events. Each purchase event re-runs UpdateColors, which picks the button's color block from
 * ownership and the parent selector's hide flag, tints the images, hides the price when needed and
 * refreshes the progress fill. OnDestroy removes the two handlers, and the static lookups are
 * shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

public class AnimalRepresentationGUI : MonoBehaviour {

    [SerializeField]
    private ColorBlock[] _Colors;
    [SerializeField]
    private Image _AnimalImage, _SecondaryImage;
    [SerializeField]
    private Button _Button;
    [SerializeField]
    private RectTransform _PriceHolder;
    [SerializeField]
    private Text _WeightText;
    [SerializeField]
    private GameObject _TadaaLight;
    
    private PlayableAnimalList.Animal _RepresentedAnimal;

    [SerializeField]
    private GameObject BuyButton;
    private GameObject _CurrentCelebration = null;
    private static AnimalSelectorGUI _AnimalSelectorInstance;
    private static AnimalOwner _AnimalOwnerInstance;
    private static CoinOwner _CoinOwnerInstance;

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        UpdateColors();
    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        UpdateColors();
    }

    public void InitAnimalRepresentation(PlayableAnimalList.Animal Animal,SettingsUI SettingsUiRef)
    {
        // These subscriptions are paired with the removals in OnDestroy, so the events stop
        // reaching this object once it is destroyed.
        StoreEvents.OnMarketPurchase += onMarketPurchase; 
        StoreEvents.OnItemPurchased += onItemPurchased;

        _RepresentedAnimal = Animal;
        _AnimalImage.sprite = Animal.Image;
        bool isAnimalOwned = AnimalOwner.IsAnimalOwned(Animal.Name);

        _Button.onClick.AddListener(() => OnAnimalButtonPressed());
        UpdateColors();

        _WeightText.text = _RepresentedAnimal.WeightInKg + " kg";

        // There are three cases: no condition shows a number price, "10Games" shows progress, and
        // any other condition shows an icon instead of text.
        if (string.IsNullOrEmpty(_RepresentedAnimal.SpecialCondition))
        {
            HidePrize();
            Text priceText = _PriceHolder.GetChild(0).GetComponent<Text>();
            // The displayed price is the base price times the ad multiplier; for example, 100 × 2
            // shows "200".
            priceText.text = (_RepresentedAnimal.Price * AdSupport.PriceMultiplier()).ToString();
        }
        else if (_RepresentedAnimal.SpecialCondition != "10Games")
        {
            if (!isAnimalOwned)
            {
                _PriceHolder.gameObject.SetActive(true);
                _PriceHolder.GetChild(0).gameObject.SetActive(false);
                // The icon sprite is loaded by name from Resources, so a condition "X" needs a
                // sprite named "XIcon". Owned animals skip this step and keep the holder as it
                // was.
                _PriceHolder.GetChild(1).GetComponent<Image>().sprite =  Resources.Load<Sprite>(_RepresentedAnimal.SpecialCondition + "Icon");
            }
        }
        else
        {
            _AnimalImage.sprite = _SecondaryImage.sprite = _RepresentedAnimal.Image;
            _SecondaryImage.gameObject.SetActive(true);
            _SecondaryImage.color = Color.white;
            // The integer count is divided by a float so the result is fractional; for example, 5
            // games gives 0.5, and 10 or more fills the bar, since fillAmount clamps to 1.
            _SecondaryImage.fillAmount = CustomPlayerPrefs.GetInt("GamesPlayed", 0)/10f;
            if (_SecondaryImage.fillAmount == 1f && _CurrentCelebration == null)
            {
                _CurrentCelebration = Instantiate(_TadaaLight);
                _CurrentCelebration.transform.SetParent(transform, false);
                // Making it the first sibling draws the light behind the entry's other UI
                // children.
                _CurrentCelebration.transform.SetSiblingIndex(0);
            }
            else if (_SecondaryImage.fillAmount < 1f && _CurrentCelebration != null)
            {
                Destroy(_CurrentCelebration);
            }
            HidePrize();
        }
    }

    private void OnDestroy()
    {
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
        StoreEvents.OnItemPurchased -= onItemPurchased;
    }

    /// <summary>
    /// With textOnly set, only the price text (child 0) is hidden and the rest of the holder stays
    /// visible.
    /// </summary>
    public void HidePrize(bool textOnly = false)
    {
        if (_PriceHolder == null)
        {
            return;
        }

        if (textOnly)
        {
            _PriceHolder.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            _PriceHolder.gameObject.SetActive(false);
        }
    }

    IEnumerator SetupMagnetIcon()
    {

        // This takes the second-to-last child as the icon to copy.
        Transform weightIcon = transform.GetChild(transform.childCount - 2);
        GameObject magnet = Instantiate(weightIcon.gameObject);
        magnet.transform.SetParent(transform);
        // The copy is offset only after the frame ends, so the rect width it reads is measured
        // after layout has run.
        yield return new WaitForEndOfFrame();
        magnet.transform.Translate(Vector3.left * (weightIcon as RectTransform).rect.width);
        magnet.GetComponent<Image>().sprite = Resources.Load<Sprite>("magnet");
    }

    void OnAnimalButtonPressed()
    {
    }

    private void UpdateColors()
    {
        // With no animal name, the selector is asked to refresh and the color logic is skipped.
        if (string.IsNullOrEmpty(_RepresentedAnimal.Name))
        {
            AnimalSelectorInstance.OnScrollRectMoved(Vector3.one);
            return;
        }

        CoinOwner coinOwner = CoinOwnerInstance;
        // If either owner cannot be found, the button keeps its current color block, but the steps
        // below still run.
        if (coinOwner != null && AnimalOwner.Instance != null)
        {
            bool isAnimalOwned = AnimalOwner.IsAnimalOwned(_RepresentedAnimal.Name);
            bool hideOwnedAndSpecial = false;
            AnimalSelectorGUI animalSel = GetComponentInParent<AnimalSelectorGUI>();
            if (animalSel != null)
            {
                hideOwnedAndSpecial = animalSel.HideOwnedAndSpecial;
            }

            if (isAnimalOwned == false && hideOwnedAndSpecial == false)
            {
                _Button.colors = _Colors[1];
            }
            else
            {
                _Button.colors = _Colors[0];
            }
        }

        // After this, the price holder stays visible only for an unowned animal with a condition
        // other than "10Games".
        if (string.IsNullOrEmpty(_RepresentedAnimal.SpecialCondition) ||
                _RepresentedAnimal.SpecialCondition == "10Games" ||
                AnimalOwner.IsAnimalOwned(_RepresentedAnimal.Name))
        {
            HidePrize();
        }
        _AnimalImage.color = _Button.colors.normalColor;

        if (_PriceHolder != null && _PriceHolder.gameObject.activeSelf)
        {
            // The search includes inactive children, and the first Image found gets the button's
            // normal tint.
            Image[] priceImages = _PriceHolder.GetComponentsInChildren<Image>(true);
            if (priceImages != null && priceImages.Length > 0)
            {
                priceImages[0].color = _Button.colors.normalColor;
            }
        }

        if (_RepresentedAnimal.SpecialCondition == "10Games" && _SecondaryImage != null)
        {
            // This repeats the fill and celebration logic from InitAnimalRepresentation, so the
            // progress also updates after purchase events.
            _SecondaryImage.fillAmount = CustomPlayerPrefs.GetInt("GamesPlayed", 0)/10f;
            if (_SecondaryImage.fillAmount == 1f && _CurrentCelebration == null)
            {
                _CurrentCelebration = Instantiate(_TadaaLight);
                _CurrentCelebration.transform.SetParent(transform, false);
                _CurrentCelebration.transform.SetSiblingIndex(0);
            }
            else if (_SecondaryImage.fillAmount < 1f && _CurrentCelebration != null)
            {
                Destroy(_CurrentCelebration);
            }
        }
    }

    /// <summary>
    /// The selector is found once with a scene-wide search and cached in a static field shared by
    /// all instances. The search runs again only if the cached object has been destroyed.
    /// </summary>
    private static AnimalSelectorGUI AnimalSelectorInstance
    {
        get
        {
            if (_AnimalSelectorInstance == null)
            {
                _AnimalSelectorInstance = FindObjectOfType<AnimalSelectorGUI>();
            }
            return _AnimalSelectorInstance;
        }
    }

    private static AnimalOwner AnimalOwnerInstance
    {
        get
        {
            if (_AnimalOwnerInstance == null)
            {
                _AnimalOwnerInstance = FindObjectOfType<AnimalOwner>();
            }
            return _AnimalOwnerInstance;
        }
    }

    private static CoinOwner CoinOwnerInstance
    {
        get
        {
            if (_CoinOwnerInstance == null)
            {
                _CoinOwnerInstance = FindObjectOfType<CoinOwner>();
            }
            return _CoinOwnerInstance;
        }
    }

}
