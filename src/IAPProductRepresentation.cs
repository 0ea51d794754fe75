using Soomla.Store;
using UnityEngine;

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
