/*
 * Serializable pair that ties a LocalizationLanguage key to a string value.
 */
using System;

[Serializable]
public struct LocaleStringPair
{
    public LocalizationLanguage localeKey;
    public string value;
}
