using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The Menu scene as the game's Unity scene holds it.
public static partial class Scenes
{
    static void BuildMenu()
    {
        Services(new Dictionary<string, LevelGenerator>());
        GameObject camera = Build.Object("MainCamera");
        camera.tag = "MainCamera";
        Build.Add<Camera>(camera);
        AudioListener listener = Build.Add<AudioListener>(camera);
        Build.Add<CloudSaveHandler>(Build.Object("CloudSave"));
        Build.Add<FoCGooglePlayHandler>(Build.Object("GooglePlay"));
        GameObject achievements = Build.Object("Achievements");
        Build.Add<CatchEmAllAchievement>(achievements, "DisplayName", "Catch 'em all", "AchievementID", "achievement_catch_em_all");
        Build.Add<LikeMyBirthdayAchievement>(achievements, "DisplayName", "Like my birthday", "AchievementID", "achievement_like_my_birthday");

        Transform menu = Build.Object("Menu", null, true).transform;
        AnimalSelectorGUI selector = AnimalWindow(menu);
        ShopHolderGUI shop = ShopWindow(menu);
        GameObject travel = TravelWindow(menu);
        GameObject bonus = BonusWindow(menu);
        MenuBar(menu, selector, shop, travel, bonus);
        SettingsWindow(menu, listener);
        ExitPrompt();
        DailyGift();
        PurchaseWindow();
    }

    static T MenuAt<T>(T component, float x, float y) where T : Component
    {
        component.transform.localPosition = new Vector3(x, y, 0f);
        return component;
    }

    static GameObject MenuHidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // The items of a scrolling window follow a helper under the centre; the selection sound plays on each new selection.
    static ScrollRect ScrollWindow(Canvas canvas, string name)
    {
        ScrollRect scroll = MenuAt(Build.Add<ScrollRect>(Build.Object(name + "Scroll", canvas.transform, true), "vertical", false), 540f, 960f);
        scroll.content = (RectTransform)MenuAt(Build.Object(name + "ScrollHelper", canvas.transform, true).transform, 540f, 960f);
        Build.Add<SelectionSound>(canvas.gameObject);
        return scroll;
    }

    // The animal selector: rows scroll under the centre, the selected animal's name, showcase and play/buy button, the notifications.
    static AnimalSelectorGUI AnimalWindow(Transform menu)
    {
        // Made before the selector, so that it listens before the selector announces its selection in Start.
        GameObject showcase = Build.Image(null, "AnimalShowcase").gameObject;
        Canvas canvas = Build.Canvas("AnimalSelector", menu);
        ScrollRect scroll = ScrollWindow(canvas, "Animal");
        Text progress = Build.Label(canvas.transform, "OwnedProgress", 200);
        AnimalSelectorGUI selector = Build.Add<AnimalSelectorGUI>(canvas.gameObject, "_AnimalRepresentationPrefab", Build.Prefab(AnimalRow),
            "_FutureRepresentations", new[] { Build.Prefab(FutureAnimal) }, "_ScrollRectHelper", scroll.content, "_AnimalHolder", scroll.transform, "_OwnedProgress", progress,
            "_AnimalsRepresented", new List<PlayableAnimalList.Animal>());
        scroll.onValueChanged.AddListener(selector.OnScrollRectMoved);
        GameObject name = Build.Object("AnimalName", canvas.transform, true);
        Build.Label(name.transform, "AnimalNameText", 26);
        Build.Add<SelectedAnimalName>(name, "_AnimalSelectorRef", selector);
        showcase.transform.SetParent(canvas.transform, false);
        Build.Add<SelectedAnimalShowcase>(showcase);
        Button play = Build.Button(canvas.transform, "PlayButton");
        MenuButtons buttons = Build.Add<MenuButtons>(play.gameObject);
        Image playIcon = Build.Image(play.transform, "PlayIcon");
        Text price = Build.Text(play.transform, "PriceText");
        object sprites = System.Activator.CreateInstance(typeof(AnimalIAPHandler).GetNestedType("ActionSprites", System.Reflection.BindingFlags.NonPublic));
        EngineHost.Set(sprites, "PlaySprite", Build.Sprite("play"));
        EngineHost.Set(sprites, "FacebookSprite", Build.Sprite("facebook"));
        EngineHost.Set(sprites, "GoogleSprite", Build.Sprite("google_plus"));
        EngineHost.Set(sprites, "TwitterSprite", Build.Sprite("twitter"));
        AnimalIAPHandler iap = Build.Add<AnimalIAPHandler>(play.gameObject, "_ActionSprites", sprites, "_TextRef", price, "_PlayIconRef", playIcon);
        play.onClick.AddListener(buttons.PlayGame);
        play.onClick.AddListener(iap.BuySelectedAnimal);
        Notifications(canvas.transform);
        return selector;
    }

    static void Notifications(Transform parent)
    {
        GameObject notifications = Build.Object("Notifications", parent, true);
        GameObject soClose = MenuHidden(Build.Text(notifications.transform, "SoClose", "So close! At 500 coins you get a gift package.").gameObject);
        GameObject package = MenuHidden(Build.Object("GiftPackage", notifications.transform, true));
        Build.Text(package.transform, "GiftPackageText", "Open a gift package for 500 coins!");
        PackageNotification packageNotification = Build.Add<PackageNotification>(package, "PackageOpenPrefab", Build.Prefab(PackageOpenWindow));
        Build.Button(package.transform, "BuyPackageButton", packageNotification.BuyPackage, "500");
        Button rate = Build.Button(notifications.transform, "RateUs");
        Build.Add<RateUs>(MenuHidden(rate.gameObject));
        GameObject question = Build.Object("RateQuestion", rate.transform, true);
        Build.Text(question.transform, "RateQuestionText", "Do you like Fall of Cutie?");
        GameObject rateText = Build.Text(rate.transform, "RateText", "Tap here to rate us on Google Play!").gameObject;
        RateUsNotification rateUs = Build.Add<RateUsNotification>(rate.gameObject, "QuestionText", question, "RateText", rateText, "_ButtonRef", rate);
        rate.onClick.AddListener(rateUs.RateUs);
        Build.Button(question.transform, "RateYesButton", rateUs.YesFunStuff, "Yes");
        Build.Button(question.transform, "RateNoButton", rateUs.NoBooWouldGiveLowRating, "No");
        GameObject selfAd = MenuHidden(Build.Object("SelfAd", notifications.transform, true));
        Build.Text(selfAd.transform, "SelfAdText", "Try our other games!");
        SelfAdNotification ad = Build.Add<SelfAdNotification>(selfAd, "GooglePlayURL", "https://play.google.com/store/apps/developer?id=Welsato",
            "AppleAppstoreURL", "https://itunes.apple.com/developer/welsato");
        Build.Button(selfAd.transform, "TryButton", ad.TryButtonClicked, "Try");
        GameObject idleTilt = MenuHidden(Build.Text(notifications.transform, "IdleTilt", "Tilt your phone to steer your animal.").gameObject);
        GameObject idleTap = MenuHidden(Build.Text(notifications.transform, "IdleTap", "Tap the bells in rhythm for bonus points.").gameObject);
        Build.Add<NotificationHandler>(notifications, "SoClosePackageNotification", soClose, "PackageNotification", package, "RateUSNotification", rate.gameObject,
            "SelfMarketing", new List<GameObject> { selfAd }, "IdleNotifications", new List<GameObject> { idleTilt, idleTap });
    }

    // The shop: products scroll under the centre, their name, info and price or Owned.
    static ShopHolderGUI ShopWindow(Transform menu)
    {
        Canvas canvas = Build.Canvas("Shop", menu);
        ScrollRect scroll = ScrollWindow(canvas, "Shop");
        ShopHolderGUI shop = Build.Add<ShopHolderGUI>(canvas.gameObject, "_ProductHolder", scroll.transform, "_ScrollRectHelper", scroll.content,
            "ItemPrefabs", new[] { ShopItem("CoinPackItem", "coin_pack_id", 240), ShopItem("DoubleScoreItem", "double_score_id", 241), ShopItem("DoubleGoldItem", "double_gold_id", 242) });
        scroll.onValueChanged.AddListener(shop.OnScrollRectMoved);
        Build.Add<ProductNameHolder>(Build.Label(canvas.transform, "ProductName", 240).gameObject);
        GameObject info = Build.Object("ProductInfo", canvas.transform, true);
        Build.Text(info.transform, "coin_pack_id", "1000 coins for gift packages.");
        Build.Text(info.transform, "double_score_id", "Every game starts with one more combo.");
        Build.Text(info.transform, "double_gold_id", "Every coin counts twice.");
        Build.Add<ProductInfoGUI>(info);
        Button buy = Build.Button(canvas.transform, "PurchaseButton", shop.BuySelectedItem, "Buy");
        Build.Add<PurchaseButton>(buy.gameObject, "_ShopHolderGUIRef", shop, "_ButtonRef", buy);
        MenuHidden(canvas.gameObject);
        return shop;
    }

    static GameObject ShopItem(string name, string productId, int localizedName)
    {
        return Build.Prefab(() =>
        {
            Image item = Build.Image(null, name, Build.Sprite(productId));
            Build.Add<CanvasGroup>(item.gameObject);
            GameObject tick = MenuHidden(Build.Image(item.transform, name + "Tick", Build.Sprite("tick")).gameObject);
            Build.Add<IAPProductRepresentation>(item.gameObject, "_TickReference", tick, "ProductID", productId, "LocalizedName", localizedName);
            return item.gameObject;
        });
    }

    // Travel: levels scroll under the centre, the selected level's name, unlock state and play/buy button.
    static GameObject TravelWindow(Transform menu)
    {
        Canvas canvas = Build.Canvas("Travel", menu);
        ScrollRect scroll = ScrollWindow(canvas, "Travel");
        TravelSelectorHolder holder = Build.Add<TravelSelectorHolder>(canvas.gameObject, "_ProductHolder", scroll.transform, "_ScrollRectHelper", scroll.content,
            "ItemPrefabs", new[] { LevelItem("MountainsItem", "mountains", ""), LevelItem("JungleItem", "jungle", "jungle_level_id"), LevelItem("SoonItem", "soon", "") });
        scroll.onValueChanged.AddListener(holder.OnScrollRectMoved);
        GameObject namePanel = Build.Object("LevelNamePanel", canvas.transform, true);
        Build.Add<LevelNameHolder>(Build.Label(namePanel.transform, "LevelName", 230).gameObject);
        GameObject unlock = Build.Object("LevelUnlock", canvas.transform, true);
        Build.Label(unlock.transform, "LevelUnlockText", 43);
        Build.Add<LevelUnlockNotification>(unlock);
        Button play = Build.Button(canvas.transform, "PlayLevelButton");
        Image icon = Build.Image(play.transform, "PlayLevelIcon", Build.Sprite("play"));
        Build.Text(play.transform, "LevelPriceText");
        PlayLevelButton playLevel = Build.Add<PlayLevelButton>(play.gameObject, "PlayIcon", icon);
        play.onClick.AddListener(playLevel.OnPlayButtonPressed);
        Button start = Build.Button(canvas.transform, "StartLevelButton", null, "");
        PlayLevelButton startLevel = Build.Add<PlayLevelButton>(start.gameObject, "_HidePrice", true, "PlayIcon", Build.Image(start.transform, "StartLevelIcon", Build.Sprite("play")));
        start.onClick.AddListener(startLevel.StartLevelImmediately);
        return MenuHidden(canvas.gameObject);
    }

    static GameObject LevelItem(string name, string level, string soomlaId)
    {
        return Build.Prefab(() =>
        {
            Image item = Build.Image(null, name, Build.Sprite(level));
            Build.Add<CanvasGroup>(item.gameObject);
            Image progress = Build.Image(item.transform, name + "Progress", Build.Sprite("lock"));
            progress.type = Image.Type.Filled;
            LevelRepresentationGUI representation = Build.Add<LevelRepresentationGUI>(item.gameObject, "RepresentedLevel", level, "SoomlaID", soomlaId, "UnlockProgressRef", progress);
            Build.Add<Button>(item.gameObject).onClick.AddListener(representation.SetLevel);
            return item.gameObject;
        });
    }

    // The bonus wheel: one highlight per bonus, a spin button.
    static GameObject BonusWindow(Transform menu)
    {
        Canvas canvas = Build.Canvas("Bonus", menu);
        Build.Text(canvas.transform, "BonusTitle", "Spin the wheel for a bonus in your next game!");
        GameObject[] highlights = new GameObject[3];
        string[] bonuses = { "Star", "Coins", "Magnet" };
        for (int i = 0; i < bonuses.Length; i++)
        {
            highlights[i] = Build.Image(canvas.transform, bonuses[i] + "Bonus", Build.Sprite(bonuses[i].ToLower())).gameObject;
            Build.Text(highlights[i].transform, bonuses[i] + "BonusText", bonuses[i]);
        }
        Bonuswheel wheel = Build.Add<Bonuswheel>(canvas.gameObject, "_BonusHighlights", highlights);
        Build.Add<BonusWheelAudio>(canvas.gameObject);
        Build.Button(canvas.transform, "SpinButton", wheel.Spin, "Spin");
        return MenuHidden(canvas.gameObject);
    }

    // Always visible: the window tabs with their indicator, the coins, settings and the Google Play status.
    static void MenuBar(Transform menu, AnimalSelectorGUI selector, ShopHolderGUI shop, GameObject travel, GameObject bonus)
    {
        Canvas canvas = Build.Canvas("MenuBar", menu);
        MenuWindowHandler handler = Build.Add<MenuWindowHandler>(canvas.gameObject, "_ShopWindowRef", shop, "_AnimalWindowRef", selector, "_TravelWindowRef", travel,
            "_BonusWindowRef", bonus, "_CanOverwriteCanvasRef", true);
        string[] names = { "AnimalsTab", "ShopTab", "TravelTab", "BonusButton" };
        string[] labels = { "Animals", "Shop", "Travel", "Bonus" };
        GameObject[] windows = { selector.gameObject, shop.gameObject, travel, bonus };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject tab = MenuAt(Build.Button(canvas.transform, names[i], null, labels[i]), 135f + 270f * i, 100f).gameObject;
            Build.Add<WindowActivationButton>(tab, "ActivatedWindow", windows[i]);
            Build.Add<Animator>(tab);
            tab.GetComponent<Button>().onClick.AddListener(() => handler.OnWindowSelectedButtonPressed(tab));
        }
        RectTransform indicator = (RectTransform)MenuAt(Build.Image(canvas.transform, "TabIndicator", Build.Sprite("indicator")), 135f, 100f).transform;
        Build.Add<Animator>(indicator.gameObject);
        Build.Add<MenuWindowHandler>(canvas.gameObject, "ButtonsToHideWhenActive", new List<GameObject>(), "SelectedIndicator", indicator);
        Build.Image(canvas.transform, "CoinIcon", Build.Sprite("coin"));
        Text coins = Build.Text(canvas.transform, "CoinText", "0");
        Build.Add<CoinTextRepresentation>(coins.gameObject, "_DisplayMode", CoinTextRepresentation.DisplayMode.ROLLING);
        Build.Add<AnimalSelectorGUI>(selector.gameObject, "_CoinText", coins);
        Build.Button(canvas.transform, "SettingsButton", selector.ShowSettings, "Settings");
        Build.Add<GooglePlayStatusIcon>(Build.Image(canvas.transform, "GooglePlayStatus").gameObject,
            "AuthenticatedIcon", Build.Sprite("google_play_signed_in"), "NotAuthenticatedIcon", Build.Sprite("google_play_signed_out"));
    }

    // Settings, found by its tag; hidden until opened.
    static void SettingsWindow(Transform menu, AudioListener listener)
    {
        GameObject holder = Build.Object("SettingsHolder", menu, true);
        holder.tag = "SettingsUI";
        Canvas canvas = Build.Canvas("Settings", holder.transform);
        Build.Add<EscapeKeyHandler>(canvas.gameObject);
        Build.Text(canvas.transform, "SettingsTitle", "Settings");
        Button mute = Build.Button(canvas.transform, "MuteButton", null, "Sound");
        Image muteIcon = Build.Image(mute.transform, "MuteIcon");
        Button tutorial = Build.Button(canvas.transform, "TutorialButton", null, "Tutorial");
        Image tutorialIcon = Build.Image(tutorial.transform, "TutorialIcon");
        SettingsUI settings = Build.Add<SettingsUI>(canvas.gameObject, "CreditsCanvas", Build.Prefab(CreditsWindow),
            "HighscoreWindowPrefab", Build.Prefab(HighscoreWindow).GetComponent<HighscoreListGUI>(), "Listener", listener,
            "AudioOn", Build.Sprite("audio_on"), "AudioOff", Build.Sprite("audio_off"), "TutorialOn", Build.Sprite("tutorial_on"), "TutorialOff", Build.Sprite("tutorial_off"),
            "SoundButtonImage", muteIcon, "ToggleButtonImage", tutorialIcon, "VersionInfo", Build.Text(canvas.transform, "VersionText"));
        mute.onClick.AddListener(() => settings.ToggleSounds(mute.gameObject));
        tutorial.onClick.AddListener(() => settings.ToggleTutorial(tutorial.gameObject));
        Build.Button(canvas.transform, "CreditsButton", settings.OnCreditsButtonPressed, "Credits");
        Build.Button(canvas.transform, "HighscoreButton", settings.OnHighscoreButtonPressed, "Highscores");
        Build.Button(canvas.transform, "SocialButton", settings.OnSocialButtonPressed, "Like us");
        Build.Button(canvas.transform, "CloseSettingsButton", settings.CloseSettings, "Close");
        GameObject circle = Build.Object("SettingsCircle", canvas.transform, true);
        Build.Button(circle.transform, "CircleBubble");
        Build.Add<NewSettingsGUI>(circle, "_Circle", circle.transform);
        MenuHidden(canvas.gameObject);
    }

    static void ExitPrompt()
    {
        Canvas canvas = Build.Canvas("ExitPrompt", null, false);
        Build.Text(canvas.transform, "ExitPromptText", "Do you really want to quit?");
        ExitProptEscapeKeyHandler exit = Build.Add<ExitProptEscapeKeyHandler>(canvas.gameObject, "_ExitPromptRef", canvas);
        Build.Button(canvas.transform, "QuitYesButton", exit.OnYesButtonPressed, "Yes");
        Build.Button(canvas.transform, "QuitNoButton", exit.OnNoButtonPressed, "No");
    }

    static void DailyGift()
    {
        Canvas canvas = Build.Canvas("DailyGift");
        Build.Text(canvas.transform, "DailyGiftTitle", "Daily gift");
        Image[] dots = new Image[5];
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i] = Build.Image(canvas.transform, "StreakDay" + (i + 1), Build.Sprite("streak_dot"));
        }
        DailyGiftHandler gift = Build.Add<DailyGiftHandler>(canvas.gameObject, "_CollectText", Build.Text(canvas.transform, "CollectText"),
            "StreakIndications", dots, "StreakColor", new Color(1f, 0.8f, 0f));
        Build.Button(canvas.transform, "CollectButton", gift.AddDailyGift, "Collect");
    }

    // Set up by a purchase, shown once the market has paid.
    static void PurchaseWindow()
    {
        Canvas canvas = Build.Canvas("PurchaseCanvas", null, false);
        Build.Add<AudioSource>(canvas.gameObject);
        Build.Add<AudioHandler>(canvas.gameObject);
        Build.Text(canvas.transform, "PurchaseTitle", "Thank you!");
        Image icon = Build.Image(canvas.transform, "PurchasedItemIcon");
        Build.Add<PurchaseCanvas>(canvas.gameObject, "_ItemIcon", icon, "_ItemText", Build.Text(canvas.transform, "PurchasedItemText"), "_ItemAnimator", Build.Add<Animator>(icon.gameObject));
        Build.Button(canvas.transform, "ClosePurchaseButton", () => canvas.enabled = false, "Close");
    }
}
