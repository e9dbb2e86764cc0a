/*
 * Picks a random fly clip for the scream, clears the clip when stopping, and returns the promise
 * from PlayWithPromise for the smash so the falling viking can wait on it.
 */
using System;
using System.Collections.Generic;
using RSG;
using UnityEngine;

public class FallingVikingSound : Sound
{
	public List<AudioClip> flyClips;
	public AudioClip smash;
	public float smashVolume = 0.4f;

	public void PlayScreamSound()
	{
		audioSource.clip = flyClips[UnityEngine.Random.Range(0, flyClips.Count)];
		audioSource.Play();
	}

	public void StopScreaming()
	{
		audioSource.Stop();
		audioSource.clip = null;
	}

	public IPromise Smash()
	{
		return PlayWithPromise(smash, smashVolume);
	}
}
