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
        HighscoreListGUI highscores = Build.Prefab(HighscoreWindow).GetComponent<HighscoreListGUI>();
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
}
