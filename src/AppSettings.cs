/*
 * Serializable settings record holding the input source, volume and mute flags, language and
 * one-off flags, plus the furthest bought chapter, which SetChapterBuyed only ever raises.
 */
using System;
using UnityEngine;

[Serializable]
public class AppSettings 
{
    public InputSourcesName selectedInputSourceName;
    public float soundsVolume = 1f;
    public float musicVolume = 1f;
    public bool isMasterMuted;
    public bool isSoundsMuted;
    public bool isMusicMuted;
    public string language;
    public bool isFirstLoad;
    public bool isDonated;
    public bool isRateAppShowed;
    GameChapter lastBuyedChapter;

    public AppSettings()
    {
        selectedInputSourceName = InputSourcesName.PointAndClickInput;
        lastBuyedChapter = GameChapter.CHAPTER_ONE;
    }

    public static string AppVersion
    {
        get { return Application.version; }
    }

    public void SetChapterBuyed(GameChapter chapter)
    {
        // Enum comparison uses underlying values, so buying an earlier or the same chapter leaves
        // the stored one unchanged.
        if (chapter > lastBuyedChapter)
        {
            lastBuyedChapter = chapter;
        }
    }

    public bool IsChapterBuyed(GameChapter chapter)
    {
        return true;
    }
}
