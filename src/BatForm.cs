/*
 * Wakes the bat when either the average bonfire fact or the melted ice rock fact is raised. The
 * player's controls stay locked from the wake trigger until the flight animation event records the
 * landing and unlocks them, so both must pair up.
 */
using UnityEngine;

public class BatForm : DieWithGloryScript
{
	private void OnEnable()
	{
		LevelManager.Instance.OnFactDone += this.RespondToFact;
	}

	private void OnDisable()
	{
		// The manager can already be gone during teardown, hence the null check before
		// unsubscribing.
		if (LevelManager.Instance != null)
		{
			LevelManager.Instance.OnFactDone -= this.RespondToFact;
		}
	}

	private void RespondToFact(Fact fact)
	{
		if (fact != Fact.BonfireAverageFire && fact != Fact.IceRockMelted)
		{
			return;
		}
		this.WakeUp();
	}

	public void WakeUp()
	{
		SceneManager.vikingControl.LockControlsBy(this);
		this.animator.SetTrigger(WAKE_ANIMATOR_TRIGGER);
	}

	private void FinishFlightAnimationEvent()
	{
		LevelManager.SetFact(Fact.BatLanded, true, false, null);
		SceneManager.vikingControl.UnlockControls(this);
	}

	public Animator animator;

	private const string WAKE_ANIMATOR_TRIGGER = "WakeUp";
}
