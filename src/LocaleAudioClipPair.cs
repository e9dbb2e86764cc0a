/*
 * Serializable pair that ties a LocalizationLanguage key to a VolumedAudioClip value.
 */
using System;

[Serializable]
public struct LocaleAudioClipPair
{
    public LocalizationLanguage localeKey;
    public VolumedAudioClip value;
}
