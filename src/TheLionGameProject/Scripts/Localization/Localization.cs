using System.Collections.Generic;
using UnityEngine;

public delegate void LocalizationLanguageChangedEventHandler();

/// <summary>
/// Static string table for the current language, keyed by each entry's index in its Locale asset.
/// </summary>
public static class Localization
{
    #region Private Variables
    static string _CurrentLanguage;
    static int _CurrentLanguageID;

    static Dictionary<int, string> _Localizations = new Dictionary<int, string>();
    static List<string> _ValidLocalizations = new List<string>();

    // We don't want to expose the event, so we just declare it private, and add get/set methods
    static event LocalizationLanguageChangedEventHandler _OnLocalizationChanged;
    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the current language.
    /// </summary>
    /// <value>Returns the current language.</value>
    public static string CurrentLanguage
    {
        get { return _CurrentLanguage; }
    }
    /// <summary>
    /// Gets the current language.
    /// </summary>
    /// <value>Returns the current language ID.</value>
    public static int CurrentLanguageID
    {
        get { return _CurrentLanguageID; }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Ensures that the localization dictionary has been instanced, and that the selecte language is valid.
    /// </summary>
    public static void InitializeLocalization()
    {
        // Loads only while the table is empty, so later calls skip the work. An empty locale would
        // reload on every call.
        if (_Localizations.Count == 0)
        {
            _ValidLocalizations = GetValidLocalizations();

            // A language saved in PlayerPrefs is used. Otherwise LoadLocalization falls back to
            // the first valid locale.
            if (PlayerPrefs.HasKey("language"))
                _CurrentLanguage = PlayerPrefs.GetString("language");

            LoadLocalization();
        }
    }
    /// <summary>
    /// Validates the language string and loads the locale if a valid string is found.
    /// </summary>
    /// <param name="Language">A language name</param>
    public static void SetCurrentLanguage(string Language)
    {
        // Names are compared lower-case, matching the lower-cased asset names, so any casing
        // selects the same locale.
        if (_ValidLocalizations.Contains(Language.ToLower()))
        {
            _CurrentLanguage = Language.ToLower();

            // Save language for next start
            PlayerPrefs.SetString("language", _CurrentLanguage);
            // Saved to both stores, but InitializeLocalization reads the language back only from
            // PlayerPrefs.
            CustomPlayerPrefs.SetEntry("language", _CurrentLanguage);
            PlayerPrefs.Save();

            // Load the localization
            LoadLocalization();
        }
    }
    /// <summary>
    /// Loads the current localization.
    /// </summary>
    private static void LoadLocalization()
    {
        if (!_ValidLocalizations.Contains(_CurrentLanguage))
        {
            // Falls back to the first locale found. With no locale assets this index throws.
            _CurrentLanguage = _ValidLocalizations[0];
        }

        Locale locale = Resources.Load("Localization/" + _CurrentLanguage) as Locale;

        if (locale != null)
        {
            _CurrentLanguageID = locale.DatabaseID;
            _Localizations.Clear();

            for (int i = 0; i < locale.Localization.Count; i++)
            {
                _Localizations.Add(i, locale.Localization[i]);
            }

            // The table holds copies of the string references, so the asset can be unloaded right
            // after.
            Resources.UnloadAsset(locale);
            locale = null;
        }

        // Notify subscribers that the language has changed
        if (_OnLocalizationChanged != null)
        {
            _OnLocalizationChanged();
        }
    }
    /// <summary>
    /// Gets the localization string for a key.
    /// </summary>
    /// <param name="Index">The key index.</param>
    public static string GetLocalization(int Index)
    {
        InitializeLocalization();
        if (_Localizations.ContainsKey(Index))
        {
            // Stored text holds a literal backslash followed by n, and it becomes a real line
            // break here. Unknown keys return an empty string.
            return _Localizations[Index].Replace("\\n", "\n");
        }
        return string.Empty;
    }
    /// <summary>
    /// Gets the localization string for a key and fills in the selected variables.
    /// </summary>
    /// <param name="Index">The key index</param>
    /// <param name="Variables">Variable/replacement pairs.</param>
    public static string GetLocalization(int Index, params LocalizationVariablePair[] Variables)
    {
        string localization = GetLocalization(Index);
        // Empty results skip substitution. Each <name> tag is replaced everywhere it occurs. A
        // localized pair treats Replacement as another key, so "12" inserts entry 12's text, and a
        // non-number inserts an error marker.
        if (localization == string.Empty) return localization;

        foreach (LocalizationVariablePair pair in Variables)
        {
            if (localization.Contains("<" + pair.Variable + ">"))
            {
                if (pair.LocalizedReplacement)
                {
                    int key;
                    if (int.TryParse(pair.Replacement, out key))
                    {
                        localization = localization.Replace("<" + pair.Variable + ">", GetLocalization(key));
                    }
                    else
                    {
                        localization = localization.Replace("<" + pair.Variable + ">", "[ERROR: Invalid localization ID: " + pair.Replacement + "]");
                    }
                }
                else
                {
                    localization = localization.Replace("<" + pair.Variable + ">", pair.Replacement);
                }
            }
        }

        return localization;
    }
    /// <summary>
    /// Gets a list of all available locales. This is expensive. Cache for later use.
    /// </summary>
    /// <returns></returns>
    public static List<string> GetValidLocalizations()
    {
        // Once the list is cached it is returned as is, so only the first call scans Resources.
        if (_ValidLocalizations != null && _ValidLocalizations.Count > 0)
        {
            return _ValidLocalizations;
        }

        List<string> localizations = new List<string>();
        Object[] foundLocales = Resources.LoadAll("Localization");

        foreach (Object obj in foundLocales)
        {
            // Everything under Resources/Localization must be a Locale. Any other asset yields
            // null and fails on the next line.
            Locale locale = obj as Locale;
            localizations.Add(locale.name.ToLower());
        }

        return localizations;
    }
    #endregion

    #region Event Handling
    /// <summary>
    /// Adds a callback method to the list of methods to be called via the event OnLocalizationChanged
    /// </summary>
    /// <param name="LocalizationChangeCallback">Callback method</param>
    public static void Subscribe(LocalizationLanguageChangedEventHandler LocalizationChangeCallback)
    {
        _OnLocalizationChanged += LocalizationChangeCallback;
    }
    /// <summary>
    /// Removes a callback method from the list of methods to be called via the event OnLocalizationChanged
    /// </summary>
    /// <param name="LocalizationChangeCallback"></param>
    public static void Unsubscribe(LocalizationLanguageChangedEventHandler LocalizationChangeCallback)
    {
        _OnLocalizationChanged -= LocalizationChangeCallback;
    }
    #endregion
}

[System.Serializable]
public class LocalizationVariablePair
{
    [SerializeField]
    string _Variable;
    [SerializeField]
    string _Replacement;
    [SerializeField]
    bool _LocalizedReplacement;

    /// <summary>
    /// When IsLocalized is true, Replacement is parsed as a localization key instead of inserted as
    /// text.
    /// </summary>
    public LocalizationVariablePair(string Variable, string Replacement, bool IsLocalized)
    {
        _Variable = Variable;
        _Replacement = Replacement;
        _LocalizedReplacement = IsLocalized;
    }
    public LocalizationVariablePair(string Variable, string Replacement)
    {
        _Variable = Variable;
        _Replacement = Replacement;
        _LocalizedReplacement = false;
    }

    public string Variable
    {
        get { return _Variable; }
    }
    public string Replacement
    {
        get { return _Replacement; }
    }
    public bool LocalizedReplacement
    {
        get { return _LocalizedReplacement; }
    }
}
