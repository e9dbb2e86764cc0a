/*
 * Holds the horse's clips and plays them for animation events and for ChameleonHorse's running
 * behaviour. The gallop starts looping only when PlayStepSound allows it, which is whenever the
 * InsideRoom fact is absent. All the other clips go through the base Play.
 */
using UnityEngine;

public class ChameleonHorseSound : Sound
{
	public VolumedAudioClip jumpSound;
	public VolumedAudioClip weeSound;
	public VolumedAudioClip crash1Sound;
	public VolumedAudioClip crash2Sound;
	public VolumedAudioClip gallopingSound;
	public VolumedAudioClip ropeTearSound;
	public VolumedAudioClip horseNeighSound;

	void Update()
	{
	}

	public void PlayRunSound()
	{
		if (PlayStepSound())
			StartPlayingSound(gallopingSound, true);
	}

	public void StopRunSound()
	{
		StopPlayingSound();
	}

	/// <summary>
	/// Virtual, so a subclass may replace the indoor condition.
	/// </summary>
	public virtual bool PlayStepSound()
	{
		return !LevelManager.ContainsFact(Fact.InsideRoom);
	}

	#region Animation events
	public void PlayJumpSoundAnimationEvent()
	{
		Play(jumpSound);
	}

	public void PlayWeeSoundAnimationEvent()
	{
		Play(weeSound);
	}

	public void PlayCrash1SoundAnimationEvent()
	{
		Play(crash1Sound);
	}

	public void PlayCrash2SoundAnimationEvent()
	{
		Play(crash2Sound);
	}

	public void PlayRopeTearSound()
	{
		Play(ropeTearSound);
	}

	public void PlayHorseNeightSound()
	{
		Play(horseNeighSound);
	}
	#endregion
}
