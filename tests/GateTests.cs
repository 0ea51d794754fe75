using UnityEngine;
using Xunit;

// The copy protection and the beta password, which the stand-in services always refuse.
public class GateTests
{
    [Fact]
    public void NewDeviceEntersACodeAndTheLicenceServerRefusesIt() => Game.Run(() =>
    {
        string shown = Game.Start(Scenes.Gate) + Game.Show();
        Assert.Contains("[CodeInputPanel(Clone)]", shown);
        Assert.Equal(0f, Time.timeScale);
        Game.Do("type CodeInput 12345");
        Assert.Contains("Submit (button, off)", Game.Show());
        Assert.Equal("Submit is not interactable", Game.Do("click Submit"));
        Game.Do("type CodeInput 12345678");
        Assert.Contains("Submit (button)", Game.Show());
        Game.Do("click Submit", "wait 2");
        string status = Game.Show();
        Assert.Contains("Submitting.", status);
        Assert.Contains("Response arrived.", status);
        Assert.Contains("Error!", status);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("Welsato.CopyProtection.DeviceRegistered", 0));
        Assert.True(Game.ServerSaw("copyprotection RegisterDevice -> Error!", "Code=12345678 DeviceUID=" + SystemInfo.deviceUniqueIdentifier));
    });

    [Fact]
    public void RegisteredDeviceIsCheckedRefusedAndBlocked() => Game.Run(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("Welsato.CopyProtection.DeviceRegistered", 1);
        Game.Start(Scenes.Gate, data);
        Game.Do("wait 1");
        string shown = Game.Show();
        Assert.Contains("[CopyProtectionCheck(Clone)]", shown);
        Assert.DoesNotContain("CodeInputPanel", shown);
        Assert.Equal(0f, Time.timeScale);
    });

    [Fact]
    public void RegisteredDeviceOfflineIsBlockedByTheOfflineAction() => Game.Run(() => Game.Offline(() =>
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("Welsato.CopyProtection.DeviceRegistered", 1);
        Game.Start(Scenes.Gate, data);
        Game.Do("wait 1");
        Assert.Contains("internet connection", Game.Show());
        Assert.Equal(0f, Time.timeScale);
    }));

    [Fact]
    public void BetaPasswordIsSentHashedAndRefused() => Game.Run(() =>
    {
        Game.Start(Scenes.Gate);
        Assert.DoesNotContain("Wrong password.", Game.Show());
        Game.Do("type PasswordInput secret", "click PasswordSubmit", "wait 1");
        string shown = Game.Show();
        Assert.Contains("PasswordError: Wrong password.", shown);
        Assert.Contains("PasswordInputText: secret", shown);
        Assert.True(Game.ServerSaw("access PR_ACCESS -> false PasswordHash=5ebe2294ecd0e0f08eab7690d2a6ee69"));
    });
}
