// Stand-in for the Soomla store (Soomla.Store): the store's events, as Soomla's static delegate fields.
using System.Collections.Generic;

namespace Soomla.Store
{
    public static class StoreEvents
    {
        public delegate void Action();

        public static Action OnSoomlaStoreInitialized = delegate { };
        public static System.Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
        public static System.Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
        public static System.Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static System.Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
    }
}
