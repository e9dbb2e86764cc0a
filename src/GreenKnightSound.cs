/*
 * Sound player for a green knight, holding step, death and self-hit clip sets. Step sounds play
 * only when CanPlaySound allows it; here it always does, and subclasses override it to limit
 * playback.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenKnightSound : Sound 
{
    public List<VolumedAudioClip> stepSounds;
    public VolumedAudioClip deathSound;
    public List<VolumedAudioClip> hitHimselfSounds;

    public virtual bool CanPlaySound()
    {
        return true;
    }

    public void PlayDeathSound()
    {
        Play(deathSound);
    }

    public void PlayStepSoundAnimationEvent()
    {
        if (CanPlaySound())
        {
            PlayRandomFromList(stepSounds);
        }
    }

    public virtual void PlayHitHimselfSound()
    {
        PlayRandomFromList(hitHimselfSounds);
    }
}
