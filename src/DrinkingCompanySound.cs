/*
 * Plays the drinking company's cheers and scream clips through the base Sound playback, after
 * Awake places the object one z unit below the viking.
 */
using UnityEngine;

public class DrinkingCompanySound : Sound
{
	private const float zDistance = 1.0f;
	public VolumedAudioClip cheersSound;
	public VolumedAudioClip judySound;

	public override void Awake()
	{
		base.Awake();
		transform.position = transform.position.change(z: SceneManager.viking.transform.position.z - zDistance);
	}

	public void PlayVikingsCheersSound()
	{
		Play(cheersSound);
	}

	public void PlayJudyScreamSound()
	{
		Play(judySound);
	}
}
