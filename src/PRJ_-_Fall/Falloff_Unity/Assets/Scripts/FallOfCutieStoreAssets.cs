using Soomla.Store;

/// <summary>
/// The Soomla store catalogue. Every market product id is its item id, as the shop looks items up by either.
/// </summary>
public class FallOfCutieStoreAssets : IStoreAssets
{
    private const double MARKET_PRICE = 0.99;

    private static readonly VirtualCurrency _CoinCurrency = new VirtualCurrency("Coins", "The coins collected while falling", "coin_currency_id");

    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[] { _CoinCurrency };
    }

    public VirtualGood[] GetGoods()
    {
        return new VirtualGood[]
        {
            MarketGood("Fox", "The starter animal", "fox_animal_id"),
            MarketGood("Marko", "Plays after 10 games", "marco_animal_id"),
            MarketGood("Owl", "Like us on Facebook", "owl_animal_id"),
            MarketGood("Panda", "+1 us on Google+", "panda_animal_id"),
            MarketGood("Bird", "Follow us on Twitter", "bird_animal_id"),
            MarketGood("Cat", "A cat to fall with", "cat_animal_id"),
            MarketGood("Bunny", "A bunny to fall with", "bunny_animal_id"),
            MarketGood("Pig", "A pig to fall with", "pig_animal_id"),

            MarketGood("Jungle", "Fall through the jungle", "jungle_level_id"),

            MarketGood("Double Score", "Every game starts with one more combo", "double_score_id"),
            MarketGood("Double Gold", "Every coin counts twice", "double_gold_id"),
        };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[]
        {
            new VirtualCurrencyPack("1000 Coins", "A pack of 1000 coins", "coin_pack_id", 1000, _CoinCurrency.ItemId, new PurchaseWithMarket("coin_pack_id", MARKET_PRICE))
        };
    }

    private static VirtualGood MarketGood(string name, string description, string itemId)
    {
        return new VirtualGood(name, description, itemId, new PurchaseWithMarket(itemId, MARKET_PRICE));
    }
}
