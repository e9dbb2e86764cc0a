/*
 * Level-one ender: Run marks it done and calls after at once, while PlayFinalLevel1Movie sets Done
 * and calls after only in the ending video's completion callback.
 */
using System;
using UnityEngine;

public class LevelEnderLevel1 : LevelEnder
{
	public VideoPlayer videoPlayer;

	public override bool Done
	{
		get; protected set;
	}

	public void PlayFinalLevel1Movie(Action after)
	{
		videoPlayer.PlayVideo("Movies/EndingLevel1", false, true, () => {
			Done = true;
			after();

		});
	}

	public override void Run(Action after)
	{
		Done = true;
		after?.Invoke();
	}
}
