/*
 * Drives one pooled thought animation and reports when its main state exits.
 */
using System;
using UnityEngine;

public class Thought : MonoBehaviour
{
	public Action onThoughtFinished;

	private const string ANIMATOR_THOUGHT_FINISH = "ShouldFinish";

	/// <summary>
	/// Non-looped thoughts set ShouldFinish so the animator leaves the main state; each Init adds
	/// one more exit handler.
	/// </summary>
	public void Init (bool looped = false)
	{
		if (!looped) {
			GetComponent<Animator>().SetBool(ANIMATOR_THOUGHT_FINISH, true);
		}

		GetComponent<Animator> ().GetBehaviour<ThoughtMainState> ().onStateExit += () => 
		{
			if (onThoughtFinished != null) onThoughtFinished();
		};
	}
}
