/*
 * Rings the bell. An accepted activation starts a coroutine that sets the parent animator's
 * knolling flag, shakes the main camera if it has a CameraFollow, enables the area effector and
 * pushes the battery left after one second. After four more seconds it turns the flag and effector
 * off again. isKnolling rejects activations and makes Ready false for the whole run. A ring
 * records BellRingedFirst when neither the cabby talk nor the cage opening has happened yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bell : ActivatableObject
{
	public AreaEffector2D forceEffector;
	public Rigidbody2D battery;
	public CameraOffer batteryFallingPlace;
	public SwitchingOpacityChanger wall;

	private Animator animator;
	private const string KNOLLING_ANIMATOR_BOOL = "knolling";

	private bool isKnolling;

	public override void Start()
	{
		base.Start();
		// The animator is taken from the parent, so activation relies on Start having run.
		animator = transform.parent.GetComponent<Animator>();
	}

	protected override ActivationResult ActivateInternal()
	{
		if (!isKnolling)
		{
			if (!LevelManager.ContainsFact(Fact.CabbyTalkedFirst) &&
				!LevelManager.ContainsFact(Fact.CageOpenedFirst))
				LevelManager.SetFact(Fact.BellRingedFirst);
			StartCoroutine(KnollingRoutine());
			return ActivationResult.Successful;
		}
		return ActivationResult.Failed;
	}

	public override bool Ready()
	{
		return !isKnolling;
	}

	/// <summary>
	/// SHAKE_DURATION also paces the coroutine: one second plus four gives a ring of about five
	/// seconds.
	/// </summary>
	private const float SHAKE_DURATION = 4f;
	private const float SHAKE_FORCE = 1f;

	private IEnumerator KnollingRoutine()
	{
		isKnolling = true;

		animator.SetBool(KNOLLING_ANIMATOR_BOOL, true);
		var cam = Camera.main.GetComponent<CameraFollow>();
		if (cam != null)
		{
			cam.Shake(SHAKE_DURATION, SHAKE_FORCE, CameraFollow.ShakeStyle.FADING);
		}
		forceEffector.enabled = true;

		animator.SetBool(KNOLLING_ANIMATOR_BOOL, true);
		yield return new WaitForSeconds(1);
		if (battery != null)
			battery.AddForce(Vector2.left * 100, ForceMode2D.Force);

		yield return new WaitForSeconds(SHAKE_DURATION);
		animator.SetBool(KNOLLING_ANIMATOR_BOOL, false);
		forceEffector.enabled = false;

		isKnolling = false;
	}

	/// <summary>
	/// Plays this object's AudioSource; BellTower's Knoll forwards here.
	/// </summary>
	public void Knoll()
	{
		GetComponent<AudioSource>().Play();
	}
}
