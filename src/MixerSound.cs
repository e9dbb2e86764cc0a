/*
 * Plays the mixer's work clip through the shared Sound player on request.
 */
using UnityEngine;

public class MixerSound : Sound 
{
    public VolumedAudioClip mixerWorkSound;

    public void PlayWorkSound()
    {
        Play(mixerWorkSound);
    }
}
