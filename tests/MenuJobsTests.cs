using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the Menu scene does, one test each, typed into the example host.
public class MenuJobsTests
{
    [Fact]
    public void ChoosingAnAnimalUpdatesTheSelectionAndPlaysAnOwnedOne() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetString("OwnedAnimals", "fox,cat");
        PlayerPrefs.SetInt("soomla_balance_cat_animal_id", 1);
        Game.Start(Scenes.Menu, data);
        Text name = GameObject.Find("AnimalNameText").GetComponent<Text>();
        AudioSource sound = Game.Find<SelectionSound>().GetComponent<AudioSource>();
        int plays = sound.PlayCount;
        string shown = Game.Do("wait 1", "scroll AnimalScroll -360") + Game.Show();
        Assert.Contains("AnimalNameText: Cat", shown);
        Assert.Contains("AnimalShowcase (image cat)", shown);
        Assert.Contains("PlayIcon (image play)", shown);
        Assert.Equal(Color.white, name.color);
        Assert.True(sound.PlayCount > plays);
        shown = Game.Do("scroll AnimalScroll -360") + Game.Show();
        Assert.Contains("AnimalNameText: Owl", shown);
        Assert.Contains("PlayIcon (image facebook)", shown);
        Assert.Contains("AnimalShowcase (image cat)", shown);
        Assert.NotEqual(Color.white, name.color);
        shown = Game.Do("scroll AnimalScroll -1080") + Game.Show();
        Assert.Contains("AnimalNameText: Bunny", shown);
        Assert.Contains("PriceText: 0.99", shown);
        shown = Game.Do("scroll AnimalScroll 2160") + Game.Show();
        Assert.Contains("AnimalNameText: Marko", shown);
        Assert.Contains("PriceText: Played / 0/10 / Games", shown);
        Assert.Equal("PlayButton is not interactable", Game.Do("click PlayButton"));
        Game.Do("scroll AnimalScroll -720", "click PlayButton", "wait 1");
        Assert.Contains("scene Play", Game.Show());
        Assert.Equal("cat", PlayerPrefs.GetString("LastAvatar"));
        Assert.Contains("AnimalShowcase (image cat)", Game.Do("load Menu", "wait 1") + Game.Show());
    });

    [Fact]
    public void BuyingAnAnimalSetsUpThePurchaseAndTheMarketLeavesItUnpaid() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        string shown = Game.Do("wait 1", "scroll AnimalScroll -1440", "click PlayButton", "wait 1") + Game.Show();
        Assert.Contains("AnimalNameText: Cat", shown);
        Assert.Contains("scene Menu", shown);
        Assert.DoesNotContain("[PurchaseCanvas]", shown);
        Assert.Equal("Cat", GameObject.Find("PurchasedItemText").GetComponent<Text>().text);
        Assert.Equal("cat", GameObject.Find("PurchasedItemIcon").GetComponent<Image>().sprite.name);
        Assert.False(AnimalOwner.IsAnimalOwned("cat"));
        Assert.Equal(0, StoreInventory.GetItemBalance("cat_animal_id"));
        Assert.Contains("OwnedProgress: Owned animals: 1/7", shown);
    });

    [Fact]
    public void GiftPackageCostsFiveHundredAndGivesAnOwnedThenANewAnimal() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("soomla_balance_fox_animal_id", 1);
        PlayerPrefs.SetInt("Coins", 1000);
        PlayerPrefs.SetInt("OpenedPackages", 48);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click BuyPackageButton");
        Assert.Equal(500, CoinOwner.Coins);
        string shown = Game.Do("click PackageBox", "wait 1") + Game.Show();
        Assert.Contains("AlreadyOwned: Already owned", shown);
        Assert.Contains("PackageBottomText: Fox", shown);
        shown = Game.Do("click ClosePackageButton", "wait 1") + Game.Show();
        Assert.DoesNotContain("[PackageOpen(Clone)]", shown);
        Assert.Contains("BuyPackageButton (button)", shown);
        Assert.DoesNotContain("achievement_like_my_birthday", string.Join(",", Social.Reported));
        shown = Game.Do("click BuyPackageButton", "click PackageBox", "wait 1") + Game.Show();
        Assert.Contains("NewAnimalFlash: New animal!", shown);
        Assert.Contains("PackageBottomText: Cat", shown);
        Assert.Contains("AnimalShowcase (image cat)", shown);
        Assert.True(AnimalOwner.IsAnimalOwned("cat"));
        Assert.Equal(1, StoreInventory.GetItemBalance("cat_animal_id"));
        Assert.Equal(50, PlayerPrefs.GetInt("OpenedPackages"));
        Assert.Contains("progress achievement_like_my_birthday 100", Social.Reported);
        shown = Game.Do("click ClosePackageButton", "wait 1") + Game.Show();
        Assert.DoesNotContain("GiftPackageText", shown);
        Assert.Contains("Idle", shown);
        Assert.Equal(0, CoinOwner.Coins);
    });

    [Fact]
    public void RateUsComesFromTheThirdMenuStartAndOpensTheStorePage() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("soomla_balance_fox_animal_id", 1);
        PlayerPrefs.SetInt("Coins", 100);
        Game.Start(Scenes.Menu, data);
        Game.Do("load Menu", "wait 1", "click ShopTab", "click AnimalsTab");
        Assert.DoesNotContain("RateQuestionText", Game.Show());
        Assert.DoesNotContain("RateQuestionText", Game.Do("load Menu", "wait 1") + Game.Show());
        string shown = Game.Do("click ShopTab", "click AnimalsTab") + Game.Show();
        Assert.Contains("RateQuestionText: Do you like Fall of Cutie?", shown);
        Assert.DoesNotContain("RateText", shown);
        shown = Game.Do("click RateYesButton") + Game.Show();
        Assert.Contains("RateText: Tap here to rate us on Google Play!", shown);
        Game.Do("click RateUs");
        Assert.Contains(UnityEngine.Debug.Lines, l => l.Contains("OpenURL https://play.google.com/store/apps/details?id=com.Welsato.FallofCutie"));
        Assert.Equal("RATED", PlayerPrefs.GetString("RatingStatus"));
        shown = Game.Do("click ShopTab", "click AnimalsTab") + Game.Show();
        Assert.DoesNotContain("RateQuestionText", shown);
        Assert.Contains("SelfAdText: Try our other games!", shown);
        Game.Do("click TryButton");
        Assert.Contains(UnityEngine.Debug.Lines, l => l.Contains("OpenURL https://play.google.com/store/apps/developer?id=Welsato"));
    });

    [Fact]
    public void DailyGiftAddsItsGoldAndTheGoldStaysAfterTheWindowCloses() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        string shown = Game.Do("wait 1") + Game.Show();
        Assert.Contains("CollectText: COLLECT 150 GOLD!", shown);
        Assert.Equal(new Color(1f, 0.8f, 0f), GameObject.Find("StreakDay1").GetComponent<Image>().color);
        Assert.Equal(Color.white, GameObject.Find("StreakDay2").GetComponent<Image>().color);
        Game.Do("click CollectButton");
        Assert.Equal(650, CoinOwner.Coins);
        shown = Game.Do("wait 4") + Game.Show();
        Assert.DoesNotContain("[DailyGift]", shown);
        Assert.Contains("coins 650", shown);
        Assert.Equal(650, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("DailyStreak"));
        Assert.Equal(DateTime.Now.Date.ToString(), PlayerPrefs.GetString("LastDaily"));
    });

    [Fact]
    public void BonusWheelTicksAtEachStepAndTheNextRoundUsesTheBonusOnce() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("soomla_balance_fox_animal_id", 1);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click BonusButton", "click SpinButton", "wait 0.2");
        AudioSource ticks = Game.Find<BonusWheelAudio>().GetComponent<AudioSource>();
        Assert.InRange(ticks.PlayCount, 2, 6);
        Assert.Equal(4, PlayerPrefs.GetInt("RolledBonus", 4));
        string shown = Game.Do("wait 3") + Game.Show();
        Assert.Equal((int)Bonuswheel.Bonuses.STAR, PlayerPrefs.GetInt("RolledBonus"));
        Assert.Equal(3 * 3 + 1, ticks.PlayCount);
        Assert.Contains("StarBonusText: Star", shown);
        Assert.DoesNotContain("CoinsBonusText", shown);
        Game.Do("click AnimalsTab", "click PlayButton", "wait 2");
        Assert.Equal(1, Game.Find<ScoreTracker>().StarCombo);
        Assert.Equal((int)Bonuswheel.Bonuses.NONE, PlayerPrefs.GetInt("RolledBonus"));
    });

    [Fact]
    public void MenuTabsShowTheirWindowAndMoveTheIndicator() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        string shown = Game.Do("wait 1", "click ShopTab") + Game.Show();
        Assert.Contains("[Shop]", shown);
        Assert.DoesNotContain("[AnimalSelector]", shown);
        Transform indicator = GameObject.Find("TabIndicator").transform;
        Assert.Equal(GameObject.Find("ShopTab").transform.position, indicator.position);
        Assert.Equal("TabButtonPop", GameObject.Find("ShopTab").GetComponent<Animator>().CurrentState);
        Assert.Equal("TabButtonPop", indicator.GetComponent<Animator>().CurrentState);
        shown = Game.Do("click TravelTab") + Game.Show();
        Assert.Contains("[Travel]", shown);
        Assert.DoesNotContain("[Shop]", shown);
        Assert.Equal(GameObject.Find("TravelTab").transform.position, indicator.position);
        Game.Do("hold F12", "click Reset Playerprefs");
        Assert.True(Application.QuitRequested);
        Assert.False(PlayerPrefs.HasKey("OwnedAnimals"));
    });

    [Fact]
    public void ShopShowsEachProductAndTheMarketLeavesItUnpaid() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        string shown = Game.Do("wait 1", "click ShopTab") + Game.Show();
        Assert.Contains("ProductName: 1000 Coins", shown);
        Assert.Contains("PurchaseButtonText: 0.99", shown);
        Assert.Contains("coin_pack_id: 1000 coins for gift packages.", shown);
        shown = Game.Do("scroll ShopScroll -270") + Game.Show();
        Assert.Contains("ProductName: Double Score", shown);
        Assert.Contains("double_score_id: Every game starts with one more combo.", shown);
        Assert.DoesNotContain("coin_pack_id:", shown);
        Assert.Contains("PurchaseButtonText: 0.99", shown);
        shown = Game.Do("click PurchaseButton", "wait 1") + Game.Show();
        Assert.Equal(0, StoreInventory.GetItemBalance("double_score_id"));
        Assert.DoesNotContain("[PurchaseCanvas]", shown);
        Assert.Equal("Double Score", GameObject.Find("PurchasedItemText").GetComponent<Text>().text);
        Assert.Contains("coins 500", shown);
    });

    [Fact]
    public void TravelSelectsLevelsAndTicketsUnlockTheNextOne() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Game.Start(Scenes.Menu, data);
        string shown = Game.Do("wait 1", "click TravelTab", "wait 1") + Game.Show();
        Assert.Contains("LevelName: Mountains", shown);
        Assert.Contains("LevelUnlockText: This level is unlocked!", shown);
        shown = Game.Do("scroll TravelScroll -540", "scroll TravelScroll 270") + Game.Show();
        Assert.Contains("LevelName: Jungle", shown);
        Assert.Contains("LevelUnlockText: Unlock progress: 0/25", shown);
        Assert.Contains("LevelPriceText: 0.99", shown);
        Assert.Contains("StartLevelButton (button, off)", shown);
        Assert.Equal("jungle", PlayerPrefs.GetString("SelectedLevel"));
        Assert.Equal(new Color(0.5f, 0.125f, 0.125f, 0.5f), GameObject.Find("JungleItem(Clone)").GetComponent<Image>().color);
        Game.Do("click PlayLevelButton", "wait 1");
        Assert.Contains("scene Menu", Game.Show());
        Assert.False(LevelOwner.IsLevelOwned("jungle"));
        shown = Game.Do("key T", "key T", "key T", "key Z", "wait 0.1", "scroll TravelScroll 270", "scroll TravelScroll -270") + Game.Show();
        Assert.Contains("LevelUnlockText: Unlock progress: 2/25", shown);
        Assert.Equal(2f / 25f, GameObject.Find("JungleItemProgress").GetComponent<Image>().fillAmount);
        Assert.Equal("jungle", LevelOwner.NextLevelToUnlock);
        Game.Do(Enumerable.Repeat("key T", 23).Concat(new[] { "wait 0.1", "scroll TravelScroll 270", "scroll TravelScroll -270" }).ToArray());
        shown = Game.Show();
        Assert.Contains("LevelUnlockText: This level is unlocked!", shown);
        Assert.Equal(Color.white, GameObject.Find("JungleItem(Clone)").GetComponent<Image>().color);
        Assert.Equal("jungle", LevelOwner.LastUnlockedLevel);
        Game.Start(Scenes.Menu, data);
        shown = Game.Do("wait 1", "click TravelTab", "wait 1", "scroll TravelScroll 270", "click JungleItem(Clone)") + Game.Show();
        Assert.Contains("LevelName: Mountains", shown);
        Assert.DoesNotContain("PlayLevelButton", shown);
        Game.Do("click StartLevelButton", "wait 1");
        Assert.Equal("LevelGenerator_jungle", Game.Find<LevelGenerator>().name);
    });

    // The rules with real branches: the 10-games animal, a paid market, sorting owned first, notification order, the streak.
    [Fact]
    public void MarkoPlaysAfterTenGames() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("GamesPlayed", 10);
        Game.Start(Scenes.Menu, data);
        string shown = Game.Do("wait 1", "scroll AnimalScroll 360") + Game.Show();
        Assert.Contains("AnimalNameText: Marko", shown);
        Assert.Contains("PlayIcon (image play)", shown);
        Assert.Equal(Color.white, GameObject.Find("AnimalNameText").GetComponent<Text>().color);
        Game.Do("click PlayButton", "wait 1");
        Assert.Contains("scene Play", Game.Show());
        Assert.Equal("marko", PlayerPrefs.GetString("LastAvatar"));
    });

    [Fact]
    public void PaidAnimalIsOwnedInBothAndSortedAmongTheOwned() => Game.Run(() =>
    {
        SoomlaStore.MarketPaysForTests = true;
        Game.Start(Scenes.Menu);
        string shown = Game.Do("wait 1", "scroll AnimalScroll -1440", "click PlayButton", "wait 1") + Game.Show();
        Assert.Contains("[PurchaseCanvas]", shown);
        Assert.Contains("PurchasedItemText: Cat", shown);
        Assert.True(AnimalOwner.IsAnimalOwned("cat"));
        Assert.Equal(1, StoreInventory.GetItemBalance("cat_animal_id"));
        Assert.Contains("OwnedProgress: Owned animals: 2/7", shown);
        string[] rows = GameObject.Find("AnimalScroll").transform.Cast<Transform>().Select(t => t.name.Replace("Representation_", "")).ToArray();
        Assert.Equal(new[] { "marko", "fox", "cat", "owl", "panda", "bird", "bunny", "pig", "future" }, rows);
    });

    [Fact]
    public void NotificationsGoByCoinsThenRatingAndKeepTheRatingOfAnEarlierRun() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("soomla_balance_fox_animal_id", 1);
        PlayerPrefs.SetInt("Coins", 460);
        CustomPlayerPrefs.SetEntry("RatingStatus", "DISCARDED");
        Game.Start(Scenes.Menu, data);
        Assert.Contains("SoClose: So close!", Game.Do("wait 1") + Game.Show());
        CoinOwner.Coins = 500;
        Assert.Contains("GiftPackageText", Game.Do("wait 1") + Game.Show());
        CoinOwner.Coins = 100;
        string shown = Game.Do("wait 1") + Game.Show();
        Assert.Contains("Idle", shown);
        Assert.DoesNotContain("SelfAdText", shown);
        CoinOwner.Coins = 95;
        Assert.Contains("SelfAdText", Game.Do("wait 1") + Game.Show());
        NotificationHandler.RatingStatus = NotificationHandler.RatingStatuses.PENDING;
        CoinOwner.Coins = 90;
        Assert.Contains("RateQuestionText", Game.Do("wait 1") + Game.Show());
        shown = Game.Do("click RateNoButton") + Game.Show();
        Assert.DoesNotContain("RateQuestionText", shown);
        Assert.Equal("DISCARDED", PlayerPrefs.GetString("RatingStatus"));
        NotificationHandler.RatingStatus = NotificationHandler.RatingStatuses.TOO_SOON;
        CoinOwner.Coins = 80;
        shown = Game.Do("wait 1") + Game.Show();
        Assert.Contains("Idle", shown);
        Assert.DoesNotContain("SelfAdText", shown);
    });

    [Fact]
    public void DailyStreakGrowsFromYesterdayAndResetsAfterTwoDays() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetString("LastDaily", DateTime.Now.Date.AddDays(-1).ToString());
        PlayerPrefs.SetInt("DailyStreak", 3);
        Game.Start(Scenes.Menu, data);
        Assert.Contains("CollectText: COLLECT 250 GOLD!", Game.Do("wait 1") + Game.Show());
        Assert.Equal(new Color(1f, 0.8f, 0f), GameObject.Find("StreakDay3").GetComponent<Image>().color);
        Assert.Equal(Color.white, GameObject.Find("StreakDay4").GetComponent<Image>().color);
        PlayerPrefs.SetString("LastDaily", DateTime.Now.Date.AddDays(-2).ToString());
        Game.Start(Scenes.Menu, data);
        Assert.Contains("CollectText: COLLECT 150 GOLD!", Game.Do("wait 1") + Game.Show());
        Assert.Equal(Color.white, GameObject.Find("StreakDay2").GetComponent<Image>().color);
        Assert.Equal(0, PlayerPrefs.GetInt("DailyStreak"));
    });

    [Fact]
    public void PaidGoodsAreOwnedAndChangeTheRoundAndTheCoinPackCountsOnce() => Game.Run(() =>
    {
        SoomlaStore.MarketPaysForTests = true;
        Game.Start(Scenes.Menu);
        string shown = Game.Do("wait 1", "click ShopTab", "wait 1", "click PurchaseButton", "wait 1") + Game.Show();
        Assert.Contains("PurchasedItemText: 1000 Coins", shown);
        Assert.Equal(1500, CoinOwner.Coins);
        shown = Game.Do("scroll ShopScroll -270", "click PurchaseButton", "scroll ShopScroll -270", "click PurchaseButton", "scroll ShopScroll 270") + Game.Show();
        Assert.Contains("PurchaseButtonText: Owned", shown);
        Assert.Contains("PurchaseButton (button, off)", shown);
        Assert.Contains("DoubleGoldItemTick (image tick)", shown);
        Game.Do("click AnimalsTab", "click PlayButton", "wait 2");
        Assert.Equal(1, Game.Find<ScoreTracker>().StarCombo);
        Coin coin = UnityEngine.Object.FindObjectsOfType<Coin>().First(c => c.Pickup == PickupType.COIN);
        GameObject.FindWithTag("Player").transform.position = coin.transform.position;
        Game.Do("wait 0.1");
        Assert.Equal(1502, CoinOwner.Coins);
    });
}
