/*
 * Plays a random clip from stepSounds each time StepAnimationEvent is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level1RunningVikingSound : Sound
{
	public List<VolumedAudioClip> stepSounds;

	void StepAnimationEvent()
	{
		PlayRandomFromList(stepSounds);
	}
}
