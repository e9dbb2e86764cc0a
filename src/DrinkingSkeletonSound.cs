/*
 * Plays the skeleton drinking clip at an Inspector-set volume, after Awake places the object one z
 * unit below the viking.
 */
using UnityEngine;

public class DrinkingSkeletonSound : Sound
{
	private const float zDistance = 1.0f;
	public float skeletonVolume = 1.0f;
	public AudioClip skeletonSound;

	public override void Awake()
	{
		base.Awake();
		transform.position = transform.position.change(z: SceneManager.viking.transform.position.z - zDistance);
	}

	public void PlaySkeletonDrinkSound()
	{
		Play(skeletonSound, skeletonVolume);
	}
}
