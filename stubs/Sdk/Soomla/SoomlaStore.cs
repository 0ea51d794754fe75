// Stand-in for the Soomla store (Soomla.Store): the store, its item catalogue and the inventory kept in PlayerPrefs.
// The stand-in market answers every purchase unpaid, unless a test sets SoomlaStore.MarketPaysForTests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        // For tests only: nothing in the game or the example may set it.
        public static bool MarketPaysForTests { get; set; }

        public static void Initialize(IStoreAssets storeAssets)
        {
            if (Initialized)
            {
                return;
            }
            StoreInfo.SetStoreAssets(storeAssets);
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }
    }

    public static class StoreInfo
    {
        static readonly Dictionary<string, VirtualItem> _Items = new Dictionary<string, VirtualItem>();
        static readonly Dictionary<string, PurchasableVirtualItem> _ItemsByProductId = new Dictionary<string, PurchasableVirtualItem>();

        public static VirtualItem GetItemByItemId(string itemId)
        {
            _Items.TryGetValue(itemId, out VirtualItem item);
            return item;
        }

        public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
        {
            _ItemsByProductId.TryGetValue(productId, out PurchasableVirtualItem item);
            return item;
        }

        internal static void SetStoreAssets(IStoreAssets storeAssets)
        {
            _Items.Clear();
            _ItemsByProductId.Clear();
            foreach (VirtualCurrency currency in storeAssets.GetCurrencies())
            {
                _Items[currency.ItemId] = currency;
            }
            foreach (VirtualGood good in storeAssets.GetGoods())
            {
                Add(good);
            }
            foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks())
            {
                Add(pack);
            }
        }

        static void Add(PurchasableVirtualItem item)
        {
            _Items[item.ItemId] = item;
            if (item.PurchaseType is PurchaseWithMarket market)
            {
                _ItemsByProductId[market.MarketItem.ProductId] = item;
            }
        }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId)
        {
            return PlayerPrefs.GetInt(BalanceKey(itemId));
        }

        public static void GiveItem(string itemId, int amount)
        {
            VirtualItem item = StoreInfo.GetItemByItemId(itemId);
            if (item is VirtualCurrencyPack pack)
            {
                GiveItem(pack.CurrencyItemId, pack.CurrencyAmount * amount);
                return;
            }
            ChangeBalance(item, itemId, amount);
        }

        public static void TakeItem(string itemId, int amount)
        {
            ChangeBalance(StoreInfo.GetItemByItemId(itemId), itemId, -amount);
        }

        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            if (!SoomlaStore.MarketPaysForTests)
            {
                Debug.Log("Soomla stand-in: the market purchase of " + itemId + " was not paid; nothing given");
                return;
            }
            GiveItem(itemId, 1);
            StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased(item, "");
        }

        static void ChangeBalance(VirtualItem item, string itemId, int change)
        {
            int balance = Math.Max(0, GetItemBalance(itemId) + change);
            PlayerPrefs.SetInt(BalanceKey(itemId), balance);
            PlayerPrefs.Save();
            if (item is VirtualGood good)
            {
                StoreEvents.OnGoodBalanceChanged(good, balance, change);
            }
            else if (item is VirtualCurrency currency)
            {
                StoreEvents.OnCurrencyBalanceChanged(currency, balance, change);
            }
        }

        static string BalanceKey(string itemId)
        {
            return "soomla_balance_" + itemId;
        }
    }
}
