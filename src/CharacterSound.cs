/*
 * Abstract sound component adding a thinking clip list that subclasses must start and stop.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CharacterSound : Sound {
    public List<VolumedAudioClip> thinkingClips;

    public abstract void PlayThinkingSound();
	public abstract void StopThinkingSound();
    
}
