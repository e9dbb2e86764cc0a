/*
 * Controls the crow that holds the meat. Blowing the horn at it scares it into a five-second arc
 * away from its perch and back. When the red knight is on or over the bridge, the meat drops and
 * the crow flies off. Most state lives in level facts such as CrowFeared and MeatHasFallen, which
 * Update reads every frame to drive the animator and position. The saved state keeps the perch,
 * the remaining fear time and the flight points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crow : ActivatableNPC
{
	private Animator animator;
	private GameObject meat;
	private GameObject meatDialog;
	private CrowSound sound;
	public Vector3 peckingPoint;
	public float fearTimeLeft;
	private const float fearDuration = 5.0f;
	public Vector3 inFlightPosition;
	public Vector3 flayAwayPoint;
	public bool needToDropMeat = false;

	/// <summary>
	/// Serializable snapshot of the crow; vectors are stored as SerializableVector3 and cast back
	/// on load.
	/// </summary>
	[Serializable]
	public class CrowState : ScriptState
	{
		public SerializableVector3 peckingPoint;
		public float fearTimeLeft;
		public SerializableVector3 inFlightPosition;
		public SerializableVector3 flayAwayPoint;
		public float delta;
		public float radius;
	}


	protected override void LoadFromState(ScriptState scriptState)
	{
		CrowState crowInfo = scriptState as CrowState;
		peckingPoint = (Vector3)crowInfo.peckingPoint;
		fearTimeLeft = crowInfo.fearTimeLeft;
		inFlightPosition = (Vector3)crowInfo.inFlightPosition;
		flayAwayPoint = (Vector3)crowInfo.flayAwayPoint;

		// Stopping coroutines cancels a pending DropMeat so it cannot fire after the load, then
		// the meat's joints and dialog are set to match the saved MeatHasFallen fact.
		StopAllCoroutines();
		MeatFall(LevelManager.ContainsFact(Fact.MeatHasFallen));
	}

	public override ScriptState SaveToState()
	{
		CrowState crowInfo = new CrowState();
		crowInfo.peckingPoint = (SerializableVector3)peckingPoint;
		crowInfo.fearTimeLeft = fearTimeLeft;
		crowInfo.inFlightPosition = (SerializableVector3)inFlightPosition;
		crowInfo.flayAwayPoint = (SerializableVector3)flayAwayPoint;
		return crowInfo;
	}

	public override void Start()
	{
		animator = GetComponent<Animator>();
		sound = GetComponent<CrowSound>();
		// The meat is found by its root path, and its dialog child stays hidden until the meat
		// falls.
		meat = GameObject.Find("/Meat");
		meatDialog = meat.transform.GetComponentInChildren<ActivatableDialog>().gameObject;
		meatDialog.SetActive(false);
		base.Start();
	}

	private void MeatFall(bool on = true)
	{
		// Disabling both joints detaches the meat so it falls; with on false, the joints hold it
		// and its dialog is hidden again.
		meat.GetComponent<HingeJoint2D>().enabled = !on;
		meat.GetComponent<DistanceJoint2D>().enabled = !on;
		meatDialog.SetActive(on);
	}

	void Update()
	{
		animator.SetBool("Fly", LevelManager.ContainsFact(Fact.MeatHasFallen) || LevelManager.ContainsFact(Fact.CrowFeared));
		if (!LevelManager.ContainsFact(Fact.MeatHasFallen) && !LevelManager.ContainsFact(Fact.CrowFeared))
		{
			// This check runs on every frame that the facts hold, until a DropMeat coroutine sets
			// MeatHasFallen.
			if (LevelManager.ContainsFact(Fact.RedKnightOnBridge))
			{
				LevelManager.SetFact(Fact.RedKnightGoingToDie, true);
				StartCoroutine(DropMeat());
			}
			if (LevelManager.ContainsFact(Fact.RedKnightOverBridge))
			{
				StartCoroutine(DropMeat(2.0f));
			}
		}

		if (LevelManager.ContainsFact(Fact.CrowFeared) && !LevelManager.ContainsFact(Fact.MeatHasFallen) && !TimeManager.partialPause.On)
		{
			fearTimeLeft -= Time.deltaTime;
			// progress runs from 0 to 1 over the fear. The distance is 12·sin(π·progress): 0 at
			// the start, 12 at 0.5, 0 at the end. The direction sweeps from π/4 to π/2, so at 0.5
			// the angle is 3π/8 and the offset is about (4.6, 11.1) from the perch.
			float progress = ((fearDuration - fearTimeLeft) / fearDuration);
			float angle = Mathf.PI * progress;
			float displacement = 12.0f * Mathf.Sin(angle);
			inFlightPosition.x = displacement * Mathf.Cos(((progress * Mathf.PI) / 4.0f) + Mathf.PI / 4.0f);
			inFlightPosition.y = displacement * Mathf.Sin(((progress * Mathf.PI) / 4.0f) + Mathf.PI / 4.0f);
			transform.position = peckingPoint + inFlightPosition;
			// When the time runs out, StopFear clears the fact and snaps the crow back to its
			// perch.
			if (fearTimeLeft < 0)
			{
				StopFear();
			}
		}

		if (LevelManager.ContainsFact(Fact.MeatHasFallen) && transform.position != flayAwayPoint)
		{
			// Moves 0.05 units per frame toward the fly-away point, so the speed depends on frame
			// rate.
			transform.position = Vector3.MoveTowards(transform.position, flayAwayPoint, 0.05f);
		}
	}

	protected override ActivationResult ActivateInternal()
	{
		SceneManager.inventory.HandleAnimationItems(false, ItemName.HORN);
		// ShowActivity gets StartFear and a callback that drops the horn from the animation items
		// and selects a weapon again.
		StartCoroutine(ShowActivity(null, null, ItemName.HORN, StartFear, () => { SceneManager.inventory.DeselectAnimationItems(); SceneManager.inventory.SelectAnyWeapon();}));
		return ActivationResult.Successful;
	}

	void StartFear()
	{
		// The perch and timer are set only when a fear begins; another horn blast mid-flight keeps
		// the arc going and only restarts the croaking.
		if(!LevelManager.ContainsFact(Fact.CrowFeared))
		{
			peckingPoint = transform.position;
			fearTimeLeft = fearDuration;
			LevelManager.SetFact(Fact.CrowFeared, true);
		}
		if(!LevelManager.ContainsFact(Fact.CrowWasFearedOnce))
		{
			LevelManager.SetFact(Fact.CrowWasFearedOnce, true);
		}
		GetComponent<CrowSound>().StartCroaking();

	}

	void StopFear()
	{
		LevelManager.SetFact(Fact.CrowFeared, false);
		transform.position = peckingPoint;
        sound.StopCroaking();
    }

	IEnumerator DropMeat(float delay = 0.0f) {
		// With a delay of 2, the meat falls two seconds after the coroutine starts; a delay of 0
		// still waits at least one frame.
		yield return new WaitForSeconds(delay);
		MeatFall(true);
		sound.StopCroaking();
		LevelManager.SetFact(Fact.MeatHasFallen, true);
		// The flight target is fixed 2 units right and 10 up from wherever the crow is when the
		// meat drops.
		flayAwayPoint = transform.position + new Vector3(2, 10);
	}

}
