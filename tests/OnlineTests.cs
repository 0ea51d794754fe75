using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The highscore list, usage tracking, Google Play and cloud save, analytics, Facebook and ads, debug tools, UI effects.
public class OnlineTests
{
    [Fact]
    public void HighscoreWindowAfterARoundCompletesTheNameSubmitsTheBetterScoreAndCloses() => Game.Run(() =>
    {
        string name = "hana" + Guid.NewGuid().ToString("N").Substring(0, 6);
        Game.PostScore(name, 1, "bunny");
        Game.PostScore(name, 1, "pig");
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("Experience", 1);
        CustomPlayerPrefs.SetEntry("LastAvatar", "bunny");
        Game.Start(Scenes.Play, data);
        Game.Do("wait 3", "drag 508 1272 470 950", "wait 25", "click HighscoreButton", "wait 1", "click FilterBunny", "wait 1");
        string shown = Game.Show();
        Assert.DoesNotContain("[PostGameCanvas]", shown);
        Assert.Contains("NameText: " + name, shown);
        Assert.DoesNotContain("(image pig)", shown);
        Game.Do("type NameInput " + name.Substring(0, 6));
        Assert.Contains("AutoCompleteText: " + name, Game.Show());
        Game.Do("click AutoCompleteButton", "click SubmitButton", "wait 1");
        int score = Game.Find<ScoreTracker>().CurrentScore;
        Assert.True(Game.ServerSaw("highscores SubmitScore", "PlayerName=" + name + " PlayerScore=" + score + " AnimalName=bunny"));
        shown = Game.Show();
        Assert.Matches("RankText: 1\r?\n  NameText: " + name + "\r?\n  RowAnimalImage \\(image bunny\\)\r?\n  ScoreText: " + score, shown);
        Assert.Contains("SubmitButton (button, off)", shown);
        Assert.Equal(name, PlayerPrefs.GetString("LastName"));
        Assert.True(Game.ServerSaw("tracking UpdateUser", "UserName=" + name));
        shown = Game.Do("click CloseHighscoreButton") + Game.Show();
        Assert.Contains("[PostGameCanvas]", shown);
        Assert.DoesNotContain("HighscoreWindow", shown);
    });

    [Fact]
    public void HighscoreListParsesRowsPagesByFiftyAndSaysNoData() => Game.Run(() =>
    {
        // Scores of 0 from other phones, so that they stay below every played score in the full list.
        string animal = "dodo" + Guid.NewGuid().ToString("N").Substring(0, 6);
        for (int i = 0; i < 51; i++)
        {
            Game.PostScore(animal + "_" + i.ToString("00"), 0, animal);
        }
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click SettingsButton", "click HighscoreButton", "wait 1");
        AnimalFilterGUI filter = Game.Find<AnimalFilterGUI>();
        filter.SetFilter(animal);
        string shown = (Game.Do("wait 1") + Game.Show()).Replace("\r", "");
        Assert.Equal(50, Regex.Matches(shown, "RankText: ").Count);
        Assert.Contains("RankText: 50\n  NameText: " + animal + "_49\n  ScoreText: 0", shown);
        Assert.Contains("PrevPageButton (button, off)", shown);
        Assert.Contains("NextPageButton (button)", shown);
        Assert.Equal(0, PlayerPrefs.GetInt(animal + "_07" + animal + "Score", -1));
        shown = (Game.Do("click NextPageButton", "wait 1") + Game.Show()).Replace("\r", "");
        Assert.Single(Regex.Matches(shown, "RankText: "));
        Assert.Contains("RankText: 51\n  NameText: " + animal + "_50", shown);
        Assert.Contains("PrevPageButton (button)", shown);
        Assert.Contains("NextPageButton (button, off)", shown);
        shown = (Game.Do("click PrevPageButton", "wait 1") + Game.Show()).Replace("\r", "");
        Assert.Equal(50, Regex.Matches(shown, "RankText: ").Count);
        Assert.Contains("RankText: 1\n  NameText: " + animal + "_00", shown);
        // A filter chosen on the second page starts at the first; an animal without scores gets the no-data title.
        Game.Do("click NextPageButton", "wait 1");
        filter.SetFilter(animal);
        Assert.Contains("RankText: 1\n", (Game.Do("wait 1") + Game.Show()).Replace("\r", ""));
        filter.SetFilter(animal + "x");
        shown = Game.Do("wait 1") + Game.Show();
        Assert.Contains("NoScoresText: No scores yet.", shown);
        Assert.DoesNotContain("RankText", shown);
    });

    [Fact]
    public void HighscoreListWithoutConnectionSaysSo() => Game.Run(() => Game.Offline(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        Game.Start(Scenes.Menu, data);
        string shown = Game.Do("wait 1", "click SettingsButton", "click HighscoreButton", "wait 1") + Game.Show();
        Assert.Contains("NoScoresText: No internet connection.", shown);
        Assert.DoesNotContain("RankText", shown);
        // A score that did not reach the list can be submitted again.
        CustomPlayerPrefs.SetEntry("Experience", 1);
        Game.Do("load Play", "wait 3", "drag 508 1272 470 950", "wait 25", "click HighscoreButton", "wait 1", "type NameInput lena", "click SubmitButton", "wait 1");
        Assert.Contains("SubmitButton (button)", Game.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("lenafoxScore", 0));
    }));

    // Tracking: the server's log lines are matched whole, as session ids are counted over all tests.
    [Fact]
    public void TrackingBeatsSendsEventsWithTheSessionAcrossScenesAndEndsItOnQuit() => Game.Run(() =>
    {
        List<string> log = (List<string>)AppContext.GetData("ServerLog");
        Func<string, bool> logged = line => { Game.ServerSaw(line); lock (log) { return log.Contains(line); } };
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        CustomPlayerPrefs.SetEntry("Experience", 1);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1");
        string session = (string)EngineHost.Get(Game.Find<Welsato.Tracking>(), "_SessionID");
        Game.Do("wait 60");
        Assert.True(logged("tracking SessionHeartbeat -> OK SessionID=" + session));
        Game.Do("click SettingsButton", "click MuteButton", "click CreditsButton", "click CloseCreditsButton", "click CloseSettingsButton", "click PlayButton", "wait 3", "drag 508 1272 470 950");
        Assert.Equal(session, (string)EngineHost.Get(Game.Find<Welsato.Tracking>(), "_SessionID"));
        string sent = "tracking SendEvent -> OK SessionID=" + session + " EventName=";
        Assert.True(logged(sent + "Settings AdditionalInfo=ButtonPress - Mute - 1"));
        Assert.True(logged(sent + "Windowhandler AdditionalInfo=CloseParent - CreditsGUI"));
        Assert.True(logged(sent + "Avatar AdditionalInfo=Jump"));
        Game.Do("quit");
        Assert.True(logged("tracking EndSession -> OK SessionID=" + session));
    });

    [Fact]
    public void TrackingStartsANewSessionWhenTheLastHeartbeatIsOlderThanTheTimeout() => Game.Run(() =>
    {
        List<string> log = (List<string>)AppContext.GetData("ServerLog");
        Func<string, bool> logged = line => { Game.ServerSaw(line); lock (log) { return log.Contains(line); } };
        Game.Start(Scenes.Menu);
        Game.Do("wait 1");
        Welsato.Tracking tracking = Game.Find<Welsato.Tracking>();
        string first = (string)EngineHost.Get(tracking, "_SessionID");
        // The phone slept ten minutes, longer than the scene's 300 s timeout.
        EngineHost.Set(tracking, "_LastHeartbeat", DateTime.Now.AddMinutes(-10));
        Game.Do("wait 60");
        string second = (string)EngineHost.Get(tracking, "_SessionID");
        Assert.NotEqual(first, second);
        Assert.False(logged("tracking SessionHeartbeat -> OK SessionID=" + first));
        Game.Do("wait 60");
        Assert.True(logged("tracking SessionHeartbeat -> OK SessionID=" + second));
    });

    // Two program starts: the first install plays, the second one, on a new device with the same Google account, gets its entries back.
    [Fact]
    public void CloudSaveKeepsLaterEntriesAndAnotherInstallGetsThemBack()
    {
        Game.Run(() =>
        {
            string data = Game.NewDevice();
            Application.persistentDataPath = data;
            CustomPlayerPrefs.SetEntry("FirstStart", false);
            CustomPlayerPrefs.SetEntry("OwnedAnimals", "fox,cat");
            CustomPlayerPrefs.SetEntry("OwnedLevels", "mountains,jungle");
            CustomPlayerPrefs.SetEntry("LevelUnlock", "100,25");
            Game.Start(Scenes.Menu, data);
            Assert.True(Social.localUser.authenticated);
            Game.Do("wait 1", "click CollectButton", "wait 1");
            string saved = File.ReadAllText(Path.Combine(PlayGamesPlatform.SavedGamesFolder, "SavedGame"));
            Assert.Contains("Coins\tint\t650\n", saved);
            Assert.Contains("OwnedAnimals\tstring\tfox,cat\n", saved);
            Assert.Contains("\nLastDaily\tstring\t", saved);
            AppContext.SetData("OnlineTests.Cloud", PlayGamesPlatform.SavedGamesFolder);
        });
        Game.Run(() =>
        {
            PlayGamesPlatform.SavedGamesFolder = (string)AppContext.GetData("OnlineTests.Cloud");
            Game.Start(Scenes.Menu);
            string shown = Game.Do("wait 1") + Game.Show();
            Assert.Contains("CoinText: 650", shown);
            Assert.Contains("OwnedProgress: Owned animals: 2/7", shown);
            Assert.Contains("SettingsButton (button)", shown);
            Assert.True(LevelOwner.IsLevelOwned("jungle"));
            Assert.Contains("Coins\tint\t650\n", File.ReadAllText(Path.Combine(PlayGamesPlatform.SavedGamesFolder, "SavedGame")));
        });
    }

    [Fact]
    public void RoundSendsAnalyticsSharesOnFacebookAndShowsABannerUntilTheHighscoreWindow() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("Experience", 1);
        CustomPlayerPrefs.SetEntry("HighScore", 999999);
        Game.Start(Scenes.Play, data);
        Game.Do("wait 3", "drag 508 1272 470 950", "wait 25");
        Assert.Contains("Banner(Clone) (image banner)", Game.Show());
        Assert.Contains("Event category=Avatar action=Jump label=LevelGenerator_mountains value=0", GoogleAnalyticsV3.Sent);
        Assert.Contains("Event category=Avatar action=UseAnimal label=fox value=0", GoogleAnalyticsV3.Sent);
        Assert.Contains(GoogleAnalyticsV3.Sent, hit => hit.StartsWith("Event category=Play action=Landing label=CoinsCollected: " + CoinOwner.Coins + " Quality: "));
        Game.Do("click ShareButton");
        Assert.Equal("to='' link='' name='Fall of Cutie' caption='I just finished a round in Fall of Cutie.' description='I got " + Game.Find<ScoreTracker>().CurrentScore
            + " score with the fox.' picture='http://game-images.example/facebook_images/face_fox.png'", FB.Posts.Single());
        Game.Do("click HighscoreButton");
        Assert.Null(GameObject.Find("Banner(Clone)"));
    });

    [Fact]
    public void DebugToolsSetTheControlForceTakeAScreenshotAndResetTheHighScore() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("Experience", 1);
        CustomPlayerPrefs.SetEntry("HighScore", 500);
        Game.Start(Scenes.Play, data);
        Game.Do("wait 1", "type Param 80", "click UpdateControl");
        Assert.Equal(80f, Game.Find<AvatarController>().ControlForce);
        Game.Do("click Shot1", "wait 0.05");
        Assert.DoesNotContain("[Shot1]", EngineHost.GuiDrawn);
        Assert.False(File.Exists(Path.Combine(data, "EVScreenshot_0.png")));
        Game.Do("wait 0.1");
        Assert.True(File.Exists(Path.Combine(data, "EVScreenshot_0.png")));
        Assert.DoesNotContain("[Shot1]", EngineHost.GuiDrawn);
        Game.Do("wait 0.3");
        Assert.Contains("[Shot1]", EngineHost.GuiDrawn);
        Game.Do("wait 2", "drag 508 1272 470 950", "wait 1", "key H", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        string shown = Game.Do("key L", "wait 2.5") + Game.Show();
        Assert.Contains("[PostGameCanvas]", shown);
        Assert.True(Game.Find<LandingDetector>().PlayerLanded);
    });

    [Fact]
    public void UiEffectsOfTheScenesDoWhatTheirCodeSays() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        CustomPlayerPrefs.SetEntry("Experience", 1);
        CustomPlayerPrefs.SetEntry("HighScore", 40);
        Game.Start(Scenes.Menu, data);
        Text coins = GameObject.Find("CoinText").GetComponent<Text>();
        Game.Do("wait 1", "click CollectButton", "wait 0.1");
        int rolling = int.Parse(coins.text.Replace(" ", ""));
        Assert.InRange(rolling, 501, 649);
        Game.Do("wait 2", "click SettingsButton");
        Assert.Equal("650", coins.text.Replace(" ", ""));
        Transform[] bubbles = GameObject.Find("SettingsCircle").GetComponentsInChildren<Button>().Skip(1).Select(b => b.transform).ToArray();
        Assert.Equal(5, bubbles.Length);
        Assert.Equal(new Vector3(Screen.width - Mathf.Cos(Mathf.Deg2Rad * 42f) * 40f, Mathf.Sin(Mathf.Deg2Rad * 42f) * 40f, 0f), bubbles[2].position);
        string shown = Game.Do("load Play", "wait 3") + Game.Show();
        Assert.Contains("PreGameHighScore: High score: 40", shown);
        Assert.Equal(96, GameObject.Find("ScoreText").GetComponent<Text>().fontSize);
        Game.Do("drag 508 1272 470 950", "wait 1");
        Assert.DoesNotContain("[PreGameCanvas]", Game.Show());
        AvatarController avatar = Game.Find<AvatarController>();
        Vector3 glow = GameObject.Find("AvatarGlow").transform.position;
        Assert.Equal(new[] { avatar.transform.position.x, avatar.transform.position.y, avatar.transform.position.z + 1f }, new[] { glow.x, glow.y, glow.z });
        for (int i = 0; i < 120 && !avatar.CanOpenParachute; i++)
        {
            Game.Do("wait 0.25");
        }
        Game.Do("drag 540 400 540 1400", "wait 0.5");
        GameObject parachute = GameObject.Find("Parachute(Clone)");
        LineRenderer[] cables = parachute.GetComponentsInChildren<LineRenderer>();
        Assert.Equal(2, cables.Length);
        Assert.Equal(new Vector3(-4f, 0f, 0f), cables[0].Positions[0]);
        Assert.Equal((Vector3)(avatar.transform.position - parachute.transform.position), cables[1].Positions[1]);
        for (int i = 0; i < 120 && !Game.Find<LandingDetector>().PlayerLanded; i++)
        {
            Game.Do("wait 0.25");
        }
        BonusPoint landing = UnityEngine.Object.FindObjectsOfType<BonusPoint>().Single(p => p.name.StartsWith("Landing"));
        Assert.Matches("^(Soft|Rough) landing!(\\+|-)[0-9 ]+$", landing.BonusText.text);
        Game.Do("wait 5");
        Assert.True(landing == null);
        List<UIVertex> background = GameObject.Find("PostGameBackground").GetComponent<Image>().Draw();
        Assert.Equal(new Color32(255, 102, 51, 255), background.First(v => v.position.y < 0f).color);
        Assert.Equal(new Color32(255, 230, 102, 255), background.First(v => v.position.y > 0f).color);
        Game.Do("click ShareButton");
        Assert.Equal("ButtonClick", GameObject.Find("ShareButton").GetComponent<Animator>().CurrentState);
        Game.Do("click HighscoreButton", "wait 1");
        Text submit = GameObject.Find("SubmitButtonText").GetComponent<Text>();
        Assert.Equal(Color.grey, submit.color);
        Game.Do("type NameInput effects", "wait 0.1");
        Assert.Equal(Color.white, submit.color);
    });
}
