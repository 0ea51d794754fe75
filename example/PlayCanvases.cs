using UnityEngine;
using UnityEngine.UI;

// The Play scene's canvases: score, pre-game, accuracy notifications, post-game, settings, the (hidden) animal selector, the highscore window.
public static partial class Scenes
{
    class PlayUi
    {
        public Text Score, Combo, Loading;
        public Image Height;
        public GameControlGUI PostGame;
        public RectTransform Stats;
        public GameObject[] Notifications;
        public SettingsUI Settings;
    }

    static PlayUi PlayCanvases()
    {
        PlayUi ui = new PlayUi();
        Canvas score = Build.Canvas("ScoreCanvas");
        score.tag = "ScoreUI";
        ui.Score = Build.Text(score.transform, "ScoreText", "0");
        Build.Add<ResolutionRelativeFontSize>(ui.Score.gameObject, "_Size", 5f, "_SizeType", ResolutionRelativeFontSize.FontSizeType.ScreenRatio);
        ui.Combo = Build.Text(score.transform, "ComboText", "1X");
        ui.Height = Build.Image(score.transform, "HeightIndicator", Build.Sprite("height"));
        ui.Height.type = Image.Type.Filled;
        Build.Add<Animator>(ui.Height.gameObject);
        Build.Image(score.transform, "CoinIcon", Build.Sprite("coin"));
        Build.Add<CoinTextRepresentation>(Build.Text(score.transform, "CoinText", "0").gameObject, "_DisplayMode", CoinTextRepresentation.DisplayMode.ROLLING);
        ui.Loading = Build.Text(score.transform, "LoadingText", "Loading...");

        Canvas pregame = Build.Canvas("PreGameCanvas");
        PreGameUI pre = Build.Add<PreGameUI>(pregame.gameObject, "DefaultAnimal", Build.Sprite("fox"));
        Build.Add<HideAfterJump>(pregame.gameObject);
        Build.Add<TutorialChecker>(Build.Button(pregame.transform, "SettingsButton", pre.ShowSettings, "Settings").gameObject);
        Build.Add<HighScoreText>(Build.Label(pregame.transform, "PreGameHighScore", 201).gameObject);

        Canvas notifications = Build.Canvas("Notifications");
        string[] levels = { "Perfect", "Cool", "Nice", "Ok", "Barely", "Miss" };
        string[] words = { "PERFECT!", "COOL!", "NICE!", "OK", "BARELY", "MISS" };
        ui.Notifications = new GameObject[words.Length];
        for (int i = 0; i < words.Length; i++)
        {
            ui.Notifications[i] = Build.Text(notifications.transform, levels[i] + "Notification", words[i]).gameObject;
            Build.Add<LifetimeController>(ui.Notifications[i], "UseOnEnable", true, "DestroyAfterDone", false, "Lifetime", 1f);
            ui.Notifications[i].SetActive(false);
        }

        GameObject escape = Build.Object("IngameEscapeKeyHandler");
        HighscoreListGUI highscores = PlayHighscoreWindow();
        Canvas postgame = Build.Canvas("PostGameCanvas", null, false);
        postgame.tag = "PostGameCanvas";
        Build.Add<EscapeKeyHandler>(postgame.gameObject);
        ui.PostGame = Build.Add<GameControlGUI>(postgame.gameObject, "HighscoreWindowPrefab", highscores);
        Build.Add<Gradient>(Build.Image(postgame.transform, "PostGameBackground", Build.Sprite("postgame")).gameObject, "topColor", (Color32)new Color(1f, 0.9f, 0.4f), "bottomColor", (Color32)new Color(1f, 0.4f, 0.2f));
        ui.PostGame.ScoreText = Build.Text(postgame.transform, "FinalScoreText");
        Build.Add<HighScoreText>(Build.Label(postgame.transform, "PostGameHighScore", 201).gameObject);
        ui.Stats = (RectTransform)Build.Object("Stats", postgame.transform, true).transform;
        foreach (string level in levels)
        {
            Build.Text(ui.Stats, level + "Stat", "0");
        }
        Build.Button(postgame.transform, "PlayAgainButton", ui.PostGame.RestartGame, "Play again");
        Build.Button(postgame.transform, "MenuButton", ui.PostGame.BackToMenu, "Menu");
        Build.Add<MenuTutorial>(Build.Text(postgame.transform, "MenuHint", "Pick your next animal in the menu!").gameObject);
        Button highscoreButton = Build.Button(postgame.transform, "HighscoreButton", null, "Highscores");
        GameControlGUI gui = ui.PostGame;
        highscoreButton.onClick.AddListener(() => gui.OnHighscoreButtonPressed(highscoreButton));
        Button share = Build.Button(postgame.transform, "ShareButton", ui.PostGame.OnFacebookPostButtonPressed, "Share");
        share.onClick.AddListener(Build.Add<ButtonAnimator>(share.gameObject).AnimateClick);
        ui.PostGame.InternetConnectionText = Build.Text(postgame.transform, "InternetConnectionText", "No internet connection");
        ui.PostGame.InternetConnectionText.gameObject.SetActive(false);
        Build.Add<BannerAdHandler>(postgame.gameObject, "_BannerPrefab", Build.Prefab(() =>
        {
            Image banner = Build.Image(null, "Banner", Build.Sprite("banner"));
            Build.Text(banner.transform, "BannerText", "Ad");
            return banner.gameObject;
        }));
        Build.Add<IngameEscapeKeyHandler>(escape, "_PostGameCanvasRef", ui.PostGame);
        postgame.gameObject.SetActive(false);

        Canvas settings = Build.Canvas("SettingsCanvas");
        settings.tag = "SettingsUI";
        Build.Add<EscapeKeyHandler>(settings.gameObject);
        ui.Settings = Build.Add<SettingsUI>(settings.gameObject, "PreGameCanvas", pregame.gameObject, "HighscoreWindowPrefab", highscores,
            "AudioOn", Build.Sprite("audio_on"), "AudioOff", Build.Sprite("audio_off"), "TutorialOn", Build.Sprite("tutorial_on"), "TutorialOff", Build.Sprite("tutorial_off"));
        SettingsUI settingsUi = ui.Settings;
        Button sound = Build.Button(settings.transform, "SoundButton", null, "Sound");
        sound.onClick.AddListener(() => settingsUi.ToggleSounds(sound.gameObject));
        ui.Settings.SoundButtonImage = Build.Image(sound.transform, "SoundIcon");
        Button tutorial = Build.Button(settings.transform, "TutorialButton", null, "Tutorial");
        tutorial.onClick.AddListener(() => settingsUi.ToggleTutorial(tutorial.gameObject));
        ui.Settings.ToggleButtonImage = Build.Image(tutorial.transform, "TutorialIcon");
        Build.Button(settings.transform, "SettingsHighscoreButton", ui.Settings.OnHighscoreButtonPressed, "Highscores");
        Build.Button(settings.transform, "SocialButton", ui.Settings.OnSocialButtonPressed, "Social");
        Build.Button(settings.transform, "SettingsCloseButton", ui.Settings.CloseSettings, "Close");
        ui.Settings.VersionInfo = Build.Text(settings.transform, "VersionText");
        settings.gameObject.SetActive(false);
        EngineHost.Set(pre, "SettingsCanvas", settings.gameObject);

        Canvas selector = Build.Canvas("AnimalSelector", null, false);
        Build.Add<AnimalSelectorGUI>(selector.gameObject).enabled = false;
        return ui;
    }

    static HighscoreListGUI PlayHighscoreWindow()
    {
        GameObject row = Build.Prefab(() =>
        {
            Image image = Build.Image(null, "HighscoreRow");
            Build.Text(image.transform, "Rank");
            Build.Text(image.transform, "Name");
            Build.Image(image.transform, "Animal");
            Build.Text(image.transform, "Score");
            return image.gameObject;
        });
        return Build.Prefab(() =>
        {
            Canvas canvas = Build.Canvas("HighscoreWindow");
            Build.Add<EscapeKeyHandler>(canvas.gameObject);
            Build.Add<GUIWindowHandler>(canvas.gameObject);
            HighscoreListGUI list = Build.Add<HighscoreListGUI>(canvas.gameObject, "PlayerRowPrefab", row, "_HighlightedRowColor", Color.yellow, "_NormalRowColor", Color.white);
            Build.Text(canvas.transform, "HighscoreTitle", "Highscores");
            InputField input = Build.Add<InputField>("NameInput", canvas.transform);
            input.textComponent = Build.Text(input.transform, "NameInputText");
            input.onValueChanged.AddListener(list.OnNameInputValueChanged);
            input.onEndEdit.AddListener(list.OnNameEditEnd);
            Button autoComplete = Build.Button(canvas.transform, "AutoCompleteButton", list.OnAutoCompleteButtonPressed);
            Text suggestion = Build.Text(autoComplete.transform, "AutoCompleteText");
            autoComplete.gameObject.SetActive(false);
            Button submit = Build.Button(canvas.transform, "SubmitButton", list.OnSubmitButtonPressed, "Submit");
            Build.Add<ButtonText>(submit.GetComponentInChildren<Text>().gameObject, "_DisabledColor", Color.grey);
            ScrollRect scroll = Build.Add<ScrollRect>("List", canvas.transform);
            scroll.content = (RectTransform)Build.Object("Rows", scroll.transform, true).transform;
            Build.Text(scroll.transform, "NoData", "No highscores yet.");
            Button prev = Build.Button(canvas.transform, "PrevPageButton", list.OnPrevPageButtonPressed, "<");
            Button next = Build.Button(canvas.transform, "NextPageButton", list.OnNextPageButtonPressed, ">");
            prev.gameObject.SetActive(false);
            next.gameObject.SetActive(false);
            Build.Button(canvas.transform, "HighscoreCloseButton", list.OnCloseButtonPressed, "Close");
            AnimalFilterGUI filter = Build.Add<AnimalFilterGUI>("AnimalFilter", canvas.transform);
            Build.Button(filter.transform, "FilterAll", () => filter.SetFilter(string.Empty), "All");
            foreach (PlayableAnimalList.Animal animal in Animals())
            {
                string name = animal.Name;
                AnimalFilterGUI target = filter;
                Build.Button(filter.transform, "Filter_" + name, () => target.SetFilter(name), name);
            }
            EngineHost.Set(list, "_SubmitButton", submit);
            EngineHost.Set(list, "_LeaderboardHolder", scroll.content);
            EngineHost.Set(list, "_AutoCompleteButton", autoComplete.gameObject);
            EngineHost.Set(list, "_PrevPageButton", prev);
            EngineHost.Set(list, "_NextPageButton", next);
            EngineHost.Set(list, "_AutoCompleteSuggestion", suggestion);
            return canvas.gameObject;
        }).GetComponent<HighscoreListGUI>();
    }
}
