using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

/// <summary>
/// Translation tables are read lazily from one resource and then kept in memory until
/// ReloadLocalization clears them.
/// </summary>
public static class LocalizationManager
{
    /// <summary>
    /// If this field is true - game uses localization data for GUI texts 
    /// </summary>
    public const bool USE_LOCALIZATION = true;
    /// <summary>
    /// Localize key for russian text
    /// </summary>
    public const string RU = "ru";
    /// <summary>
    /// Localize key for english text
    /// </summary>
    public const string EN = "en";
    /// <summary>
    /// Default locale for game's language
    /// </summary>
    public const string DEFAULT_LOCALE = EN;
    /// <summary>
    /// Action is used when game's language is changed
    /// </summary>
    public static event Action onLocaleChanged = () => { };
    // ключ - локаль
    // значение - словарь перевода для данной локали
    public static Dictionary<string, Dictionary<string, string>> localizations = null;

    public static List<string> Locales()
    {
        // The keys are only available after loading, so the tables are loaded first.
        LoadLocalization();
        return localizations.Keys.ToList();
    }

    public static void ChangeLocale(string newLocale)
    {
        // Stores the choice in app state, so Locale() returns it from now on; subscribers then
        // refresh their texts.
        GameDataManager.Instance.appState.language = newLocale;
        onLocaleChanged();
    }

    public static string Locale()
    {
        string key = GameDataManager.Instance.appState.language;
        if (!string.IsNullOrEmpty(key)) {
            return key;
        }
        // Used only when no language is stored: a Russian system language gives RU, and every
        // other language gives EN.
        switch (Application.systemLanguage) {
            case SystemLanguage.Russian:
                return RU;
            default:
                return EN;
        }
    }

    /// <summary>
    /// Will reload current language file from scrach
    /// </summary>
    public static void ReloadLocalization() {
        // Clearing the cache is what makes LoadLocalization read the resource again.
        localizations = null;
        LoadLocalization();
    }

    /// <summary>
    /// Loads all localization language files
    /// </summary>
    public static void LoadLocalization()
    {
        // Loads only once; later calls return here.
        if (localizations != null) return;
        var asset = Resources.Load<TextAsset>(@"Dialogs/localizationData");
        localizations = FileManager.Deserialize<Dictionary<string, Dictionary<string, string>>>(asset.bytes);
    }

    public static string Localized(string key, string locale = null)
    {
        locale = locale ?? Locale();
        if (localizations == null)
        {
            LoadLocalization();
        }
        if (!localizations.ContainsKey(locale))
        {
            Debug.LogFormat("localizations.Keys: {0}", localizations.Keys.ToList().ExtToString());
            Debug.LogFormat("locale {0}", locale);
            locale = DEFAULT_LOCALE;
        }
        // Lookup order is the requested locale, then DEFAULT_LOCALE, then an empty string.
        if (localizations[locale].ContainsKey(key)) {
            return localizations[locale][key];
        }
        if (localizations[DEFAULT_LOCALE].ContainsKey(key)) {
            return localizations[DEFAULT_LOCALE][key];
        }
        Debug.LogFormat("No localization: {0}", key);
        return string.Empty;
    }
}
