/*
 * Drop fires the animator trigger and, for five seconds, locks controls and activates the camera
 * offer. The detonation animation event hides the body, marks the saved state exploded and raises
 * the configured fact. Loading hides the body again if the bomb had exploded.
 */
using System;
using System.Collections;
using UnityEngine;

public class WoodenBomb : DieWithGloryScript
{
	public void Drop()
	{
		this.animator.SetTrigger(DROP_ANIMATOR_TRIGGER);
		base.StartCoroutine(this.CamFollowRoutine());
	}

	public void DetonateAnimationEvent()
	{
		this.body.SetActive(false);
		this.state.isExplosed = true;
		LevelManager.SetFact(this.factOnExplosion, true, false, null);
	}

	private IEnumerator CamFollowRoutine()
	{
		SceneManager.vikingControl.LockControlsBy(this);
		this.camOffer.valueSetter.Active = true;
		// A fixed five-second window. Controls unlock and the camera offer switches off after it,
		// whenever detonation happens.
		yield return new WaitForSeconds(5f);
		this.camOffer.valueSetter.Active = false;
		SceneManager.vikingControl.UnlockControls(this);
		yield break;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		this.state = (scriptState as WoodenBomb.State);
		// Restores visibility from the flag, so a reloaded exploded bomb stays hidden.
		this.body.SetActive(!this.state.isExplosed);
	}

	public override ScriptState SaveToState()
	{
		return this.state;
	}

	public Fact factOnExplosion;

	public GameObject body;

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private CameraOffer camOffer;

	private WoodenBomb.State state = new WoodenBomb.State();

	private const string DROP_ANIMATOR_TRIGGER = "Drop";

	[Serializable]
	private class State : ScriptState
	{
		public bool isExplosed;
	}
}
