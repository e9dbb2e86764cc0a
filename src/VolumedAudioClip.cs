/*
 * Serializable pairing of an audio clip with a playback volume that defaults to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class VolumedAudioClip
{
    public AudioClip clip;
    public float volume = 1;

    public VolumedAudioClip(AudioClip clip, float volume = 1)
    {
        this.clip = clip;
        this.volume = volume;
    }
}
