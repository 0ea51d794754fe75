using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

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
