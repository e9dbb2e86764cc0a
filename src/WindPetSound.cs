/*
 * Plays the wind pet's blow clip, a random step clip from the list, or the hit clip on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindPetSound : Sound
{
    public AudioClip blow;
    public List<VolumedAudioClip> stepSounds;
    public VolumedAudioClip hitSound;

    public void Blow()
    {
        Play(blow);
    }

    public void StepSoundAnimationEvent()
    {
        PlayRandomFromList(stepSounds);
    }
    public void HitSoundAnimationEvent()
    {
        Play(hitSound);
    }
}
