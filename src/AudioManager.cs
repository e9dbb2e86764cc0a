/*
 * Drives game audio through an AudioMixer and the main camera's AudioSource. Mute and volume calls
 * turn a 0 to 1 level into decibels and write it to a named mixer parameter. Saved settings from
 * GameDataManager's appState are applied on the first Update after each scene load. Music changes
 * only queue nextMusicClip, and Update then fades the playing music down, swaps in the queued clip
 * at silence and fades it back up. OnSceneLoaded must run first, because it binds the camera
 * source and the clips the fade reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

[Prefab("AudioManager", true)]
public class AudioManager : Singleton<AudioManager> {

    public AudioMixer audioMixer;

    /// <summary>
    /// Decibel value written for a level of exactly 0, because 20 times the log of 0 would be
    /// negative infinity.
    /// </summary>
    const float LOW_VOLUME = -144;
    const float NORMAL_CUTOFF = 9000;
    const float LOW_CUTOFF = 1700;

    const string SOUNDS_GROUP_NAME = "Sounds";
    const string MASTER_VOLUME_NAME = "MasterVolume";
    const string SOUNDS_VOLUME_NAME = "MasterSoundsVolume";
    const string MUSIC_VOLUME_NAME = "MusicVolume";
    const string VOICE_VOLUME_NAME = "VoicesVolume";
    const string INGAME_VOLUME_NAME = "InGameVolume";
    const string VIDEO_VOLUME_NAME = "VideoVolume";
    const string MUSIC_LOW_PASS_FREQ = "MusicLowPass";
    const string SOUNDS_LOW_PASS_FREQ = "SoundsLowPass";

    AudioSource mainCameraMusic;
    VolumedAudioClip nextMusicClip;
    VolumedAudioClip currentMusicClip;
    VolumedAudioClip defaultMusicClip;

    float volumeIncreasingSpeed = 1f;
    float volumeDecreasingSpeed = 1f;
    bool playNextClip = true;

    public event Action<bool> onMasterMuteChanged = b => { };

    bool loaded = false;
  
    public bool IsMasterMuted()
    {
        return Singleton<GameDataManager>.Instance.appState.isMasterMuted;
    }

    public void PauseMusic(bool pause) {
        if(pause) {
            mainCameraMusic.Pause();
        } else {
            mainCameraMusic.Play();
        }
    }

    public List<AudioSource> FindAllSounds() {
        // Searches the whole scene on every call and keeps only playing sources routed to a mixer
        // group named "Sounds".
        return FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.outputAudioMixerGroup != null && a.outputAudioMixerGroup.name == SOUNDS_GROUP_NAME).ToList();
    }

    public void MuteOrUnmuteMaster()
    {
        // The toggled flag is saved before it is applied, so the stored state and the mixer agree
        // even if applying fails.
        bool newValue = !Singleton<GameDataManager>.Instance.appState.isMasterMuted;
        Singleton<GameDataManager>.Instance.appState.isMasterMuted = newValue;
        Singleton<GameDataManager>.Instance.Save();
        
        MuteMasterVolume(Singleton<GameDataManager>.Instance.appState.isMasterMuted);
    }

    public void MuteMasterVolume(bool mute) {
        MuteChannelVolume(MASTER_VOLUME_NAME, mute);
        // The event starts with an empty handler, so it can be invoked without a null check.
        onMasterMuteChanged(mute);
    }

    public void MuteInGameVolume(bool mute)
    {
        MuteChannelVolume(INGAME_VOLUME_NAME, mute);
    }

    public void MuteVoiceVolume(bool mute) {
        // Voice, video and sounds all unmute to the saved sounds volume; there is no separate
        // voice level.
        MuteChannelVolume(VOICE_VOLUME_NAME, mute, Singleton<GameDataManager>.Instance.appState.soundsVolume);
    }

    public void MuteVideoVolume(bool mute)
    {
        MuteChannelVolume(VIDEO_VOLUME_NAME, mute, Singleton<GameDataManager>.Instance.appState.soundsVolume);
    }

    public void MuteSoundsVolume(bool mute) 
    {
        MuteChannelVolume(SOUNDS_VOLUME_NAME, mute, Singleton<GameDataManager>.Instance.appState.soundsVolume);
    }

    public void MuteMusicVolume(bool mute) {
        MuteChannelVolume(MUSIC_VOLUME_NAME, mute, Singleton<GameDataManager>.Instance.appState.musicVolume);
    }

    /// <summary>
    /// Master and in-game channels use the default of 1, which becomes 0 dB when unmuted.
    /// </summary>
    public void MuteChannelVolume(string channelName, bool mute, float chanelVolume = 1) {
        float normalizedVolume = mute ? 0 : chanelVolume;
        SetChannelNormalizedVolume(channelName, normalizedVolume);
    }

    private void SetChannelNormalizedVolume(string channelName, float normalizedVolume) {
        // Uses the natural log: a level of 1 gives 0 dB and 0.5 gives about -13.9 dB.
        float deNormalizedVolume = normalizedVolume == 0 ? LOW_VOLUME : (20f * Mathf.Log(normalizedVolume));
        audioMixer.SetFloat(channelName, deNormalizedVolume);
    }

    public void SetMusicVolume(float volume) {
        SetChannelNormalizedVolume(MUSIC_VOLUME_NAME, volume);
    }

    public void SetSoundsVolume(float volume) {
        SetChannelNormalizedVolume(SOUNDS_VOLUME_NAME, volume);
    }

    public void SetVoiceVolume(float volume) {
        SetChannelNormalizedVolume(VOICE_VOLUME_NAME, volume);
    }

    public void ChangeMusic(string path, float volume) {
        ChangeMusic(Resources.Load<AudioClip>(path), volume);
    }
    
    public void ChangeMusic(AudioClip audioClip, float volume, bool playNext = true) {
        // When playNext is false, the new clip is still swapped in at silence but is left paused.
        playNextClip = playNext;
        nextMusicClip = new VolumedAudioClip(audioClip, volume);
    }

    public void OffMusic() {
        // With nothing queued, Update keeps fading down and never swaps, so the music stays at
        // volume 0.
        nextMusicClip = null;
    }

    public void ResetMusic(bool playNext = true) {
        playNextClip = playNext;
        nextMusicClip = defaultMusicClip;
    }

    public void OnSceneLoaded() {
        if(SceneManager.mainCamera != null) {
            mainCameraMusic = SceneManager.mainCamera.GetComponent<AudioSource>();
            if(mainCameraMusic != null) {
                SetDefaultAudioClip(mainCameraMusic.clip);
                // Current and next clips are both the default, so Update fades the scene's own
                // music up without a swap. The volume property below also needs currentMusicClip
                // to be set.
                currentMusicClip = nextMusicClip = defaultMusicClip;
            }
        }

        // Forces the next Update to reapply the saved mixer settings.
        loaded = false;
    }

    public void SetDefaultAudioClip(AudioClip clip) {
        // Takes the source's present volume as the clip's full level, so mainCameraMusic must
        // already be bound.
        defaultMusicClip = new VolumedAudioClip(clip, mainCameraMusic.volume);
    }

    void Update() {
        
		// Mutes are applied after the volumes so they win: a muted music channel ends at -144 dB
		// even though its volume was set just before.
		if(!loaded) {
			MuteMasterVolume(Singleton<GameDataManager>.Instance.appState.isMasterMuted);
			SetMusicVolume(Singleton<GameDataManager>.Instance.appState.musicVolume);
			SetSoundsVolume(Singleton<GameDataManager>.Instance.appState.soundsVolume);
			SetVoiceVolume(Singleton<GameDataManager>.Instance.appState.soundsVolume);
			MuteMusicVolume(Singleton<GameDataManager>.Instance.appState.isMusicMuted);
			MuteSoundsVolume(Singleton<GameDataManager>.Instance.appState.isSoundsMuted);
			MuteVoiceVolume(Singleton<GameDataManager>.Instance.appState.isSoundsMuted);
			loaded = true;
		}

		if(mainCameraMusic == null) {
			return;
		}

        // Fades up only while the queued clip is the one already playing; otherwise it fades down.
        // At a speed of 1 a full fade takes about one second of unscaled time, so it still runs
        // while the game is paused.
        float delta = nextMusicClip != null && mainCameraMusic.clip == nextMusicClip.clip ? volumeIncreasingSpeed : -volumeDecreasingSpeed;

        normalizedMusicVolume = Mathf.Clamp(normalizedMusicVolume + delta * Time.unscaledDeltaTime, 0f, 1f);

        // The swap happens only at silence, so the clip changes are never heard.
        if(Mathf.Approximately(normalizedMusicVolume, 0f) && nextMusicClip != null) {
            mainCameraMusic.clip = nextMusicClip.clip;
            PauseMusic(!playNextClip);
            currentMusicClip = nextMusicClip;
        }
    }

    /// <summary>
    /// Volume relative to the current clip's own level: with a clip volume of 0.8 and a source
    /// volume of 0.4, this reads 0.5.
    /// </summary>
    float normalizedMusicVolume {
        get {
            return mainCameraMusic.volume / currentMusicClip.volume;
        }

        set {
            mainCameraMusic.volume = currentMusicClip.volume * value;
        }
    }

    public void FadeInMusicVolume(float duration) {
        StartCoroutine(FadeChannelVolumeRoutine(MUSIC_VOLUME_NAME, 0, Singleton<GameDataManager>.Instance.appState.musicVolume, duration));
    }

    /// <summary>
    /// Progress moves with scaled Time.deltaTime, so a time scale of 0 stalls the fade.
    /// </summary>
    IEnumerator FadeChannelVolumeRoutine(string channelName, float fromValue, float toValue, float fadeDuration) {
        float progress = 0;
        while (progress <= 1) {
            SetChannelNormalizedVolume(channelName, Mathf.Lerp(fromValue, toValue, progress));
            progress += Time.deltaTime / fadeDuration;
            yield return new WaitForEndOfFrame();
        }
    }

    public void FadeWhenTalk(float talkDuration)
    {
        StartCoroutine(FadeOutSoundsWhileTalking(talkDuration));
    }

    /// <summary>
    /// Lerp clamps its factor, so the frame where the elapsed share reaches 1 writes exactly
    /// toValue, and the loop then ends.
    /// </summary>
    IEnumerator FadeChannelCutoffFrequency(List<string> channelNames, float fromValue, float toValue, float fadeDuration) {
        float startTime = Time.time;
        bool fading = true;

        while(fading) {
            float timeSinceStarted = Time.time - startTime;
            float percentageComplete = timeSinceStarted / fadeDuration;

            foreach(string channelName in channelNames) {
                audioMixer.SetFloat(channelName, Mathf.Lerp(fromValue, toValue, percentageComplete));
            }

            if(percentageComplete >= 1f) {
                fading = false;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FadeOutSoundsWhileTalking(float talkDuration) {

        float fadeDuration = 3;
        List<string> channels = new List<string>(){MUSIC_LOW_PASS_FREQ, SOUNDS_LOW_PASS_FREQ};

        // Started without waiting for it, so the wait below runs alongside the muffling. With a
        // talkDuration of 5, muffling takes 3 s, the wait ends at 4 s, and the cutoff is back to
        // normal at about 7 s.
        StartCoroutine(FadeChannelCutoffFrequency(channels, NORMAL_CUTOFF, LOW_CUTOFF, fadeDuration)); 
        yield return new WaitForSeconds(talkDuration - 1);

        // Yielding the enumerator runs it as a nested coroutine and waits for it to finish.
        yield return FadeChannelCutoffFrequency(channels, LOW_CUTOFF, NORMAL_CUTOFF, fadeDuration);

        foreach(string channelName in channels)
        {
            // Ends by setting both cutoffs to 22000 Hz, above the 9000 Hz the fade returns to.
            audioMixer.SetFloat(channelName, 22000f);
        }
        yield return new WaitForEndOfFrame();
    }
}
