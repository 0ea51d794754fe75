/*
 * Runs the settings screen: it restores the mute and tutorial toggles from CustomPlayerPrefs,
 * flips them on button presses with analytics events, and on close returns to either the pre-game
 * canvas or the animal selector according to FromAnimalselector, which the opener sets. The social
 * button opens a web page and stores a flag; when the app regains focus, that flag starts one web
 * call per social service, and a "1" reply unlocks the animals whose SpecialCondition matches the
 * reported service, after which OnSocialWebcallDone is raised. Credits and highscore windows are
 * toggled or opened from here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class SettingsUI : MonoBehaviour {

    public GameObject PreGameCanvas;
    public GameObject CreditsCanvas;

    public HighscoreListGUI HighscoreWindowPrefab;

    public AudioListener Listener;

    public Sprite AudioOn, AudioOff;
    public GameObject TutorialHolder;
    public Sprite TutorialOn, TutorialOff;

    public Image SoundButtonImage, ToggleButtonImage;

    public bool FromAnimalselector;
    public Text VersionInfo;

    bool _SocialActionActive;

    /// <summary>
    /// Static objects that CloseSettings reactivates when FromAnimalselector is true; they must be
    /// assigned before that path runs.
    /// </summary>
    public static GameObject Source;
    public static GameObject AlwaysVisible;

    [SerializeField]
    Canvas _IntroHelper;

    public delegate void OnSocialWebcallDoneEvent();

    public event OnSocialWebcallDoneEvent OnSocialWebcallDone;

    void Start() {
        // Mute is stored as 0 or 1, so 1 − Mute is the listener volume: Mute 0 gives full volume
        // and the on icon, Mute 1 gives silence.
        int state = 1 - CustomPlayerPrefs.GetInt("Mute", 0);
        AudioListener.volume = state;
        SoundButtonImage.sprite = (state > 0) ? AudioOn : AudioOff;

        // Experience 0 means the tutorial is on.
        bool tutorialOn = CustomPlayerPrefs.GetInt("Experience", 0) == 0;
        ToggleButtonImage.sprite = (tutorialOn) ? TutorialOn : TutorialOff;
        
        FindObjectOfType<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;

        GetComponent<EscapeKeyHandler>().DismissBaseHandling();
        // Escape is routed to CloseSettings through the handler's event; OnDestroy removes the
        // subscription.
        GetComponent<EscapeKeyHandler>().OnEscapePressed += SettingsUI_OnEscapePressed;

        if (VersionInfo != null) {
            // The "version" word is drawn at 1.5% of screen height through a rich-text size tag,
            // e.g. 15 px on a 1000 px screen.
            int RelativeFontSize = Mathf.RoundToInt(Screen.height * 0.015f);
            VersionInfo.text = string.Format("<size={0}>version</size> {1}", RelativeFontSize, Application.version);
        }
    }

    void OnDestroy() {
        GetComponent<EscapeKeyHandler>().OnEscapePressed -= SettingsUI_OnEscapePressed;
    }

    void SettingsUI_OnEscapePressed() {
        CloseSettings();
    }

    void OnEnable() {
        // Hides the intro helper each time the settings appear; CloseSettings re-enables it only
        // on the pre-game path.
        if (_IntroHelper != null) {
            _IntroHelper.enabled = false;
        }
    }

    public void ToggleSounds(GameObject source) {
        // Any nonzero volume counts as on, so the toggle always lands on exactly 0 or 1.
        if (AudioListener.volume > 0) {
            AudioListener.volume = 0f;
            SoundButtonImage.sprite = AudioOff;

            CustomPlayerPrefs.SetEntry("Mute", 1);
        }
        else {
            AudioListener.volume = 1f;
            SoundButtonImage.sprite = AudioOn;

            CustomPlayerPrefs.SetEntry("Mute", 0);
        }

        Welsato.Tracking.SendEvent("Settings", "ButtonPress - Mute - " + CustomPlayerPrefs.GetInt("Mute", 0));
        // An exception from the analytics call is logged as a warning and leaves the new setting
        // in place.
        try {
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(
               new EventHitBuilder()
                   .SetEventCategory("Settings")
                   .SetEventAction("ButtonPress")
                   .SetEventLabel("Mute")
                   .SetEventValue(CustomPlayerPrefs.GetInt("Mute", 0)));
        }
        catch {
            Debug.LogWarning("No Google Analytics");
        }
    }

    public void ToggleTutorial(GameObject source) {
        int experience = CustomPlayerPrefs.GetInt("Experience", 0);

        if (experience == 0) {
            ToggleButtonImage.sprite = TutorialOff;
            CustomPlayerPrefs.SetEntry("Experience", 1);
        }
        else {
            ToggleButtonImage.sprite = TutorialOn;
            CustomPlayerPrefs.SetEntry("Experience", 0);
        }

        try {
            Welsato.Tracking.SendEvent("Settings", "ButtonPress - Experience - " + CustomPlayerPrefs.GetInt("Experience", 0));
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(
                new EventHitBuilder()
                    .SetEventCategory("Settings")
                    .SetEventAction("ButtonPress")
                    .SetEventLabel("Experience")
                    .SetEventValue(CustomPlayerPrefs.GetInt("Experience", 0)));
        }
        catch {
            Debug.LogWarning("No Google Analytics");
        }



    }

    public void CloseSettings() {
        // PreGameUI.ShowSettings sets FromAnimalselector to false, so opening from there returns
        // to the pre-game canvas and score UI.
        if (!FromAnimalselector) {
            PreGameCanvas.SetActive(true);
            PreGameCanvas.GetComponent<Canvas>().enabled = true;
            GameObject score = GameObject.FindWithTag("ScoreUI");

            // FindWithTag returns null when no object has the tag, so the score canvas is optional
            // here.
            if (score != null) {
                score.GetComponent<Canvas>().enabled = true;
            }

            FindObjectOfType<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
            _IntroHelper.enabled = true;
        }
        else {
            Source.SetActive(true);
            AlwaysVisible.SetActive(true);
        }

        // Deactivating rather than destroying lets OnEnable run again the next time the screen is
        // shown.
        gameObject.SetActive(false); 
    }

    public void OnSocialButtonPressed() {
        // The flag is kept in memory and in saved prefs, so OnApplicationFocus can still read it
        // back when the in-memory value is false.
        _SocialActionActive = true;

        CustomPlayerPrefs.SetEntry("SocialActionActive", 1);

        PlayerPrefs.Save();

        // The page receives the device's unique identifier as DeviceUID, the same value Webcall
        // posts later.
        Application.OpenURL("http://social.example/focweb/Social.php?DeviceUID=" + SystemInfo.deviceUniqueIdentifier);

        try {
            Welsato.Tracking.SendEvent("Settings", "ButtonPress - Social");
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(
                new EventHitBuilder()
                    .SetEventCategory("Settings")
                    .SetEventAction("ButtonPress")
                    .SetEventLabel("Social"));
        }
        catch {
            Debug.LogWarning("Missing Analytics handler");
        }
    }

    public void OnCreditsButtonPressed() {
        if (CreditsCanvas != null) {
            // Acts as a toggle: a second press finds the window by its name and destroys it
            // instead of creating another.
            GameObject credits = GameObject.Find("CreditsGUI");

            if (credits == null) {
                credits = Instantiate(CreditsCanvas);
                credits.name = "CreditsGUI";
            }
            else {
                Destroy(credits);
            }
        }
    }

    void OnApplicationFocus(bool focusStatus) {

        // Falls back to the persisted flag when the field is false, e.g. in a fresh instance.
        if (!_SocialActionActive)
            _SocialActionActive = (CustomPlayerPrefs.GetInt("SocialActionActive", 0) == 1);

        // Only regaining focus consumes the flag, and it is cleared first, so one return starts
        // one round of checks.
        if (focusStatus && _SocialActionActive) {
            // we just tried to use a social networking service, let's check if we can reward the player
            _SocialActionActive = false;
            
            if (CustomPlayerPrefs.HasKey("SocialActionActive")) {
                PlayerPrefs.DeleteKey("SocialActionActive");
                CustomPlayerPrefs.DeleteKey("SocialActionActive");
            }

            // The three services are checked concurrently, one coroutine each.
            string[] Services = new string[3] { "FacebookLike", "GooglePlusOne", "TwitterFollow" };

            foreach (string Service in Services) {
                StartCoroutine(Webcall(Service));
            }
        }
    }

    System.Collections.IEnumerator Webcall(string Service) {
        WWWForm form = new WWWForm();

        form.AddField("CheckSocialAction", Service);
        form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);

        WWW www = new WWW("http://social.example/focweb/Social.php", form);

        yield return www;

        // The reply is cut at the last occurrence of the service name and split on ':', e.g.
        // "TwitterFollow:1" gives ["TwitterFollow", "1"]; with no occurrence the array is empty
        // and only a warning is logged.
        int indexOfService = www.text.LastIndexOf(Service);

        string[] result = indexOfService < 0 ? new string[0] : www.text.Remove(0, indexOfService).Split(':');

        if (result.Length > 1) {
            if (result[1] == "1") {
                // it worked
                PlayableAnimalList list = FindObjectOfType<PlayableAnimalList>();

                if (list != null) {
                    string[] animalNames = list.GetAnimalNames();
                    foreach (string s in animalNames) {
                        PlayableAnimalList.Animal animal = list.GetAnimalByName(s);
                        // Every animal whose SpecialCondition equals the first field is unlocked
                        // and also given one unit of its store item.
                        if (animal.SpecialCondition == result[0]) {
                            AnimalOwner.UnlockAnimal(s);
                            Soomla.Store.StoreInventory.GiveItem(animal.SoomlaID, 1);
                        }
                    }
                }
            }

            // Raised for any reply with at least two fields, whether or not anything was unlocked.
            if (OnSocialWebcallDone != null) {
                OnSocialWebcallDone();
            }
        }
        else {
            Debug.LogWarning("Result: " + www.text);
        }
    }

    public void OnHighscoreButtonPressed() {
        // At most one highscore window is opened; the tracking event is sent either way.
        if (FindObjectOfType<HighscoreListGUI>() == null) {
            HighscoreListGUI.Source = gameObject;
            HighscoreListGUI hgui = Instantiate(HighscoreWindowPrefab);
            hgui.InitializeWindow(hgui.gameObject, gameObject);
        }

        Welsato.Tracking.SendEvent("Settings", "ButtonPress - Highscore");
    }
}
