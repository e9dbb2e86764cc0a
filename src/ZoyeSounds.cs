using System.Collections.Generic;
using UnityEngine;

public class ZoyeSounds : Sound
{
	public void PlayWrenchSoundAnimationEvent()
	{
		// Wrench clips play at full volume; step clips carry their own volume.
		PlayRandomFromList(this.wrenchSounds, (AudioClip)null, 1f);
	}

	public void PlayStepSoundAnimationEvent()
	{
		base.PlayRandomFromList(this.stepSounds, (VolumedAudioClip)null);
	}

	public List<AudioClip> wrenchSounds;

	public List<VolumedAudioClip> stepSounds;
}
