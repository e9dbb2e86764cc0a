/*
 * Adds clips specific to the first variant. Step, ignite and self-hit sounds play only while the
 * InsideRoom fact is set. Stuck, unstuck, fall-to-horse and death sounds play whatever the facts
 * are.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenKnightVar1Sound : GreenKnightSound {
    public VolumedAudioClip stuck;
    
    public List<VolumedAudioClip> igniteSounds;

    public VolumedAudioClip unstuck;
    public VolumedAudioClip fallToHorseSound;

    public void Stuck()
    {
        Play(stuck);
    }

    public void UnstuckAnimationEvent()
    {
        Play(unstuck);
    }

    public override bool CanPlaySound()
    {
        return LevelManager.ContainsFact(Fact.InsideRoom);
    }

    public void IgniteSoundAnimationEvent()
    {
        if (CanPlaySound())
        {
            PlayRandomFromList(igniteSounds);
        }
    }

    public void FallToHorseSoundAnimationEvent()
    {
        Play(fallToHorseSound);
    }

    /// <summary>
    /// Adds the room check, because the base self-hit method plays without asking CanPlaySound.
    /// </summary>
    public override void PlayHitHimselfSound()
    {
        if(CanPlaySound())
        {
            base.PlayHitHimselfSound();
        }
    }
}
