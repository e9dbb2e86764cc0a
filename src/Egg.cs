/*
 * An egg that stays kinematic until the bell is activated and then falls. Hitting the ground swaps
 * it for a pooled broken-egg prefab, records EggCrashed and asks the EggSpawner for a new egg.
 * Touching the viking activates its item script and makes him smile. When the egg-variation and
 * red-knight-survives triggers both hold, it also ends the level with the egg ending two seconds
 * later. The stuck flag is saved, so a load restores kinematic mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Egg : DieWithGloryScript
{
	private Bell bell;
	private const string SMASH_PREFAB_PATH = "Environment/Level3/Broken_Egg_Prefab";

	State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool stuck;
	}

	public override ScriptState SaveToState() { return state; }
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (scriptState as State);
		GetComponent<Rigidbody2D>().isKinematic = state.stuck;
	}

	public override void Start()
	{
		base.Start();
		Stuck();
		bell = FindObjectOfType<Bell>();
		// The activation result is ignored, so any bell activation frees the egg.
		bell.afterActivate += OnBellActivate;
		SceneManager.inventory.onPicked += item =>
		{
			if (item.itemType.name == ItemName.EGG)
				LevelManager.SetFact(Fact.EggFound);
		};
	}

	protected void OnDestroy()
	{
		// Removes the handler added in Start so the bell stops calling this egg.
		bell.afterActivate -= OnBellActivate;
	}

	void OnBellActivate(ActivationResult obj)
	{
		Unstuck();
	}

	public void Init()
	{
		Stuck();
	}

	private void Stuck()
	{
		GetComponent<Rigidbody2D>().isKinematic = true;
		state.stuck = true;
	}

	private void Unstuck()
	{
		GetComponent<Rigidbody2D>().isKinematic = false;
		state.stuck = false;
	}

	private void Respawn()
	{
		var spawner = FindObjectOfType<EggSpawner>();
		if (spawner != null)
			spawner.SpawnEgg();
	}

	private void Smash()
	{
		GameObject smashPrefab = PoolManager.GetGameObject(SMASH_PREFAB_PATH);
		smashPrefab.transform.position = transform.position;

		// The broken egg is placed first, then this egg goes back to the pool and a replacement is
		// requested.
		PoolManager.ReturnGameObject(gameObject);
		LevelManager.SetFact(Fact.EggCrashed);
		Respawn();
	}

	public void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.CompareTag("Ground"))
		{
			Smash();
		}

		// The viking
		if (col.gameObject == SceneManager.viking)
		{
			GetComponent<ItemInitScript>().Activate();
			SceneManager.vikingControl.Smile();
			if (Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.EggVariation) == StoryEventName.EggVariation &&
				Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.RedKnight) == StoryEventName.RedKnightSurvives
				)
			{
				// Runs on the LevelManager, so the wait continues even if this egg's object is
				// disabled.
				Singleton<LevelManager>.Instance.StartCoroutine(WaitAndWin(2));
			}
		}
	}
	private IEnumerator WaitAndWin(float time)
	{
		Debug.LogFormat("WaitAndWin");
		yield return new WaitForSeconds(time);

		Singleton<LevelManager>.Instance.FinishLevelWithEnding(StoryEventName.EggVariationCompleted, false);
	}
}
