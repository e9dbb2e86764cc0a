/*
 * Wraps the vampire's clips for the base Sound player. Attack and cannon-fall clips play once,
 * while the bats clip is started by one call and stopped by its partner.
 */
using UnityEngine;

public class VampireSound : Sound
{
	public void PlayAttackSound()
	{
		Play(this.attackSound);
	}

	public void PlayCannonFallSound()
	{
		Play(this.cannonFallSound);
	}

	public void StartPlayingBatsSound()
	{
		StartPlayingSound(this.batsSound, true);
	}

	public void StopPlayingBatsSound()
	{
		StopPlayingSound();
	}

	public VolumedAudioClip attackSound;

	public VolumedAudioClip cannonFallSound;

	public VolumedAudioClip batsSound;
}
