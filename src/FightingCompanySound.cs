/*
 * Plays a punch, whoosh or ouch clip, each chosen from its own list through the base
 * PlayRandomFromList, after Awake places the object one z unit below the viking.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightingCompanySound : Sound
{
	private const float zDistance = 1.0f;
	public List<VolumedAudioClip> punchSoundsList;
	public List<VolumedAudioClip> wooshSoundsList;
	public List<VolumedAudioClip> ouchSoundsList;
	

	public override void Awake()
	{
		base.Awake();
		transform.position = transform.position.change(z: SceneManager.viking.transform.position.z - zDistance);
	}
	
	public void PlayPunchSound()
	{
		PlayRandomFromList(punchSoundsList);
	}

	public void PlayWooshSound()
	{
		PlayRandomFromList(wooshSoundsList);
	}

	public void PlayOuchSound()
	{
		PlayRandomFromList(ouchSoundsList);

	}
}
