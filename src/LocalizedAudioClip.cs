/*
 * Returns the clip of the first pair whose locale key matches the current locale, or the default
 * clip when none matches.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LocalizedAudioClip
{
	[SerializeField] VolumedAudioClip defaultValue;
	[SerializeField] LocaleAudioClipPair[] localizations;
	
	public VolumedAudioClip GetValue()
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
