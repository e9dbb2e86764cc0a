/*
 * Plays Hilda's after-level speech once, without looping, through the Sound base class. The clip
 * is either a plain volumed clip or a localized one resolved to its current value, and the speech
 * can be stopped.
 */
using UnityEngine;

public class HildaSpeachSound : Sound {

    public void PlaySpeachAfterLevel(VolumedAudioClip audioClip) 
    {
        StartPlayingSound(audioClip.clip, audioClip.volume, false);
    }

    public void PlaySpeachAfterLevel(LocalizedAudioClip audioClip)
    {
        // The localized clip is resolved to its volumed clip at the moment of playing.
        var volumedAudioClip = audioClip.GetValue();
        StartPlayingSound(volumedAudioClip.clip, volumedAudioClip.volume, false);
    }

    public void StopSpeachSound()
    {
        StopPlayingSound();
    }

}
