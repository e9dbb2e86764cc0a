/*
 * Crow audio: croaks repeat every 0.8 through the base's periodic sounds. Each peck plays a random
 * clip, and the previous clip is passed in and then replaced.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrowSound : Sound 
{
    public List<VolumedAudioClip> croakClips;
    public List<VolumedAudioClip> peckingClips;

    private VolumedAudioClip lastPeck;

    public void StartCroaking()
    {
        StartPeriodicSounds(this, 0.8f, croakClips);
    }

    public void StopCroaking()
    {
        EndPeriodicSounds(this);
    }

    public void PeckAnimationEvent()
    {
        lastPeck = PlayRandomFromList(peckingClips, lastPeck);
    }
}
