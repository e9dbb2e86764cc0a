/*
 * Models the bee swarm, whose dangerous flag is saved and mirrored onto the hive: the hive's
 * AudioSource is enabled only while the swarm is calm, and beesWorried follows the flag. Worry
 * sets the animator's Worried flag and makes the swarm dangerous. FrightenGreenKnight and Attack
 * forward to the GreenKnightVar1 found at Start.
 */
using UnityEngine;
using Prime;

public class Swarm : DieWithGloryScript
{
	#region State
	[System.Serializable]
	public class State: ScriptState
	{
		public bool dangerous = false;
	}
	#endregion

	private Animator animator;
	private GreenKnightVar1 greenKnight;
	public Hive hive;
	public State state;

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as State;
		SyncronizeHiveState();
	}

	public override ScriptState SaveToState()
	{
		return state;
	}

	private void SyncronizeHiveState()
	{
		hive.GetComponent<AudioSource>().enabled = !state.dangerous;
		hive.beesWorried = state.dangerous;
	}

	public override void Start()
	{
		animator = GetComponent<Animator>();
		greenKnight = FindObjectOfType<GreenKnightVar1>();
		base.Start();

		if(state.dangerous)
		{
			BecomeDangerous();
		}
	}

	private void Update()
	{
		// The animator freezes while partialPause is on.
		if(TimeManager.partialPause.On)
		{
			animator.speed = 0;
		}
		else
		{
		    animator.speed = 1;
		}
	}

	public void Worry()
	{
		animator.SetBool("Worried", true);
		BecomeDangerous();
	}

	public void FrightenGreenKnight()
	{
		greenKnight.BeesCame();
	}

	public void Attack()
	{
		greenKnight.BeesInAss();
	}

	private void BecomeDangerous()
	{
		state.dangerous = true;
		SyncronizeHiveState();
	}
}
