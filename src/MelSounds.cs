/*
 * Plays one random step clip each time an animation event calls it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MelSounds : Sound
{
    public List<VolumedAudioClip> stepSounds;

    public void PlayStepSoundAnimationEvent()
    {
        PlayRandomFromList(stepSounds);
    }
}
