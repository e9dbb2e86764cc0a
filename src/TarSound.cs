/*
 * Plays the smash clip at smashVolume through the base Sound's Play.
 */
using UnityEngine;

public class TarSound : Sound
{
	public AudioClip fly;
	public AudioClip smash;
	public float smashVolume = 0.4f;

	public void Smash()
	{
		Play(smash, smashVolume);
	}
}
