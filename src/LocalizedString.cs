/*
 * Returns the first localized string whose key's string value equals the current locale, scanning
 * in array order, or the default string when no key matches.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct LocalizedString
{
    [SerializeField] string defaultValue;
    [SerializeField] LocaleStringPair[] localizations;
    
    public string GetValue()
    {
        for (int i = 0; i < localizations.Length; i++)
        {
            if (localizations[i].localeKey.GetStringValue() == LocalizationManager.Locale())
            {
                return localizations[i].value;
            }
        }
        
        return defaultValue;
    }
}
