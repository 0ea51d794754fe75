using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: level tickets, localization, preferences, rhythms, accuracy.
public class RulesTests
{
    [Fact]
    public void LocalizationFillsVariablesAndRefusesAnUnknownLanguage() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        string progress = Localization.GetLocalization(44, new LocalizationVariablePair("current", "3"), new LocalizationVariablePair("total", "25"));
        Assert.Contains("3/25", progress);
        Assert.Equal("Soft landing!", Localization.GetLocalization(102));
        string language = Localization.CurrentLanguage;
        Localization.SetCurrentLanguage("klingon");
        Assert.Equal(language, Localization.CurrentLanguage);
        Assert.False(PlayerPrefs.HasKey("language") && PlayerPrefs.GetString("language") == "klingon");
    });

    [Fact]
    public void CustomPlayerPrefsReadsBackPlayerPrefsEntriesAndBools() => Game.Run(() =>
    {
        Game.Start(Scenes.Menu);
        PlayerPrefs.SetInt("Registered", 1);
        Assert.Equal(1, CustomPlayerPrefs.GetInt("Registered", 0));
        CustomPlayerPrefs.SetEntry("Tutorial", true);
        Assert.True(CustomPlayerPrefs.GetBool("Tutorial", false));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        CustomPlayerPrefs.SetEntry("Tutorial", false);
        Assert.False(CustomPlayerPrefs.GetBool("Tutorial", true));
        Assert.Equal("none", CustomPlayerPrefs.GetString("Missing", "none"));
    });

    [Theory]
    [InlineData(8, 3)]
    [InlineData(13, 5)]
    [InlineData(4, 4)]
    public void BjorklundSpreadsHitsEvenly(int length, int hits)
    {
        string rhythm = EuclideanRhytm.Bjorklund(length, hits, "x", ".");
        Assert.Equal(length, rhythm.Length);
        Assert.Equal(hits, rhythm.Count(c => c == 'x'));
        int[] gaps = (rhythm + rhythm).Select((c, i) => c == 'x' ? i : -1).Where(i => i >= 0).Take(hits + 1).Zip((rhythm + rhythm).Select((c, i) => c == 'x' ? i : -1).Where(i => i >= 0).Skip(1), (a, b) => b - a).Take(hits).ToArray();
        Assert.True(gaps.Max() - gaps.Min() <= 1, rhythm);
    }
}
