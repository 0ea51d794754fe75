using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The first start, settings, the social unlock, the exit prompt and the labels.
public class MenuStartTests
{
    [Fact]
    public void FirstStartGivesTheFoxAndCoinsAndStartsTheServices()
    {
        Game.Run(() =>
        {
            Game.Start(Scenes.Menu);
            Game.Do("wait 1");
            string shown = Game.Show();
            Assert.True(SoomlaStore.Initialized);
            Assert.Equal(1, StoreInventory.GetItemBalance("fox_animal_id"));
            Assert.Equal(new[] { "fox" }, AnimalOwner.OwnedAnimals);
            Assert.Contains("CoinText: 500", shown);
            Assert.Equal("marko fox owl panda bird cat bunny pig future", string.Join(" ", Regex.Matches(shown, @"Representation_(\w+)").Select(m => m.Groups[1].Value)));
            Assert.Contains("OwnedProgress: Owned animals: 1/7", shown);
            Assert.Contains("GooglePlayStatus (image google_play_signed_in)", shown);
            Assert.Contains("StartSession", GoogleAnalyticsV3.Sent);
            Assert.Contains("Coins\tint\t500", File.ReadAllText(Path.Combine(GooglePlayGames.PlayGamesPlatform.SavedGamesFolder, "SavedGame")));
            string tracker = Tracker();
            Assert.True(Game.ServerSaw("tracking StartSession -> OK", "UserTrackerID=" + tracker + " ", "DeviceInfo=deviceUniqueIdentifier=" + SystemInfo.deviceUniqueIdentifier));
            AppContext.SetData("MenuStartTests.Tracker", tracker);
        });
        // Another device, another tracker id.
        Game.Run(() =>
        {
            Game.Start(Scenes.Menu);
            Game.Do("wait 1");
            Assert.NotEqual((string)AppContext.GetData("MenuStartTests.Tracker"), Tracker());
        });
    }

    static string Tracker()
    {
        Assert.True(Game.ServerSaw("tracking UpdateUser", "DeviceUID=" + SystemInfo.deviceUniqueIdentifier));
        List<string> log = (List<string>)AppContext.GetData("ServerLog");
        lock (log)
        {
            return log.Last(l => l != null && l.Contains("UpdateUser") && l.Contains("DeviceUID=" + SystemInfo.deviceUniqueIdentifier)).Split(' ')[3].Substring(3);
        }
    }

    [Fact]
    public void SecondStartKeepsTheCoinsAndGivesNothingAgain() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1");
        CoinOwner.Coins = 120;
        string device = SystemInfo.deviceUniqueIdentifier;
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1");
        Assert.Contains("CoinText: 120", Game.Show());
        Assert.Equal(device, SystemInfo.deviceUniqueIdentifier);
        Assert.Equal(120, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, StoreInventory.GetItemBalance("fox_animal_id"));
    });

    [Fact]
    public void SettingsOpenFromTheSelectorAndThePreGameUiAndCloseBack() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        CustomPlayerPrefs.SetEntry("Experience", 1);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click SettingsButton", "click CreditsButton");
        string shown = Game.Show();
        Assert.DoesNotContain("[AnimalSelector]", shown);
        Assert.Contains("VersionText: <size=29>version</size> " + Application.version, shown);
        Assert.Contains("[CreditsGUI]", shown);
        Game.Do("click CloseCreditsButton", "click HighscoreButton");
        shown = Game.Show();
        Assert.DoesNotContain("[CreditsGUI]", shown);
        Assert.DoesNotContain("[Settings]", shown);
        Assert.Contains("[HighscoreWindow(Clone)]", shown);
        Game.Do("key Escape");
        Assert.Contains("[Settings]", Game.Show());
        Game.Do("click CloseSettingsButton");
        shown = Game.Show();
        Assert.DoesNotContain("[Settings]", shown);
        Assert.Contains("[AnimalSelector]", shown);
        Assert.Contains("[MenuBar]", shown);
        Game.Do("click PlayButton", "wait 1", "click SettingsButton", "click TutorialButton");
        shown = Game.Show();
        Assert.Contains("[SettingsCanvas]", shown);
        Assert.DoesNotContain("[PreGameCanvas]", shown);
        Assert.Contains("TutorialIcon (image tutorial_on)", shown);
        Assert.Equal(0, PlayerPrefs.GetInt("Experience"));
        Game.Do("click SettingsCloseButton");
        Assert.Contains("[PreGameCanvas]", Game.Show());
    });

    [Fact]
    public void MuteSurvivesARestart() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click SettingsButton", "click MuteButton");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("MuteIcon (image audio_off)", Game.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        // A new start of the program begins at full volume.
        AudioListener.volume = 1f;
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click SettingsButton");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("MuteIcon (image audio_off)", Game.Show());
        Game.Do("click MuteButton");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
    });

    [Fact]
    public void LikingOnTheSocialPageUnlocksTheOwl() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        CustomPlayerPrefs.SetEntry("FirstStart", false);
        Game.Start(Scenes.Menu, data);
        Game.Do("wait 1", "click SettingsButton", "click SocialButton");
        string page = "http://social.example/focweb/Social.php?DeviceUID=" + SystemInfo.deviceUniqueIdentifier;
        Assert.Contains("OpenURL " + page, Debug.Lines);
        Game.Do("browse " + page + "&Action=FacebookLike", "focus", "wait 1");
        Assert.True(AnimalOwner.IsAnimalOwned("owl"));
        Assert.Equal(1, StoreInventory.GetItemBalance("owl_animal_id"));
        Assert.False(AnimalOwner.IsAnimalOwned("panda") || AnimalOwner.IsAnimalOwned("bird"));
        Game.Do("click CloseSettingsButton", "scroll AnimalScroll -360");
        string shown = Game.Show();
        Assert.Contains("OwnedProgress: Owned animals: 2/7", shown);
        Assert.Contains("AnimalNameText: Owl", shown);
        Assert.Contains("PlayIcon (image play)", shown);
    });

    [Fact]
    public void WithoutActingOnTheSocialPageNothingUnlocks() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        Game.Do("wait 1", "scroll AnimalScroll -360", "click PlayButton", "focus", "wait 1");
        Assert.Contains("OpenURL http://social.example/focweb/Social.php?DeviceUID=" + SystemInfo.deviceUniqueIdentifier, Debug.Lines);
        Assert.False(PlayerPrefs.HasKey("SocialActionActive"));
        Assert.Equal(new[] { "fox" }, AnimalOwner.OwnedAnimals);
        Assert.Equal(0, StoreInventory.GetItemBalance("owl_animal_id"));
        Assert.Contains("PlayIcon (image facebook)", Game.Show());
    });

    [Fact]
    public void EscapeShowsTheExitPromptNoHidesItYesQuits() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        Assert.DoesNotContain("[ExitPrompt]", Game.Show());
        Game.Do("key Escape");
        Assert.Contains("ExitPromptText: Do you really want to quit?", Game.Show());
        Game.Do("click QuitNoButton");
        Assert.DoesNotContain("[ExitPrompt]", Game.Show());
        Assert.False(Application.QuitRequested);
        Game.Do("key Escape", "click QuitYesButton");
        Assert.True(Application.QuitRequested);
    });

    [Fact]
    public void LabelsShowEnglishWithTheirVariablesAlsoAfterALanguageReload() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        Game.Do("wait 1");
        Localization.SetCurrentLanguage("English");
        string shown = Game.Show();
        Assert.Contains("OwnedProgress: Owned animals: 1/7", shown);
        Assert.Contains("AnimalNameText: Fox", shown);
        LocalizedLabelGUI[] labels = UnityEngine.Object.FindObjectsOfType<LocalizedLabelGUI>();
        Assert.NotEmpty(labels);
        Assert.All(labels, label => Assert.Matches("^[A-Z][^<>]*$", label.TextComponent.text));
        Localization.SetCurrentLanguage("klingon");
        Assert.Equal("english", Localization.CurrentLanguage);
    });
}
