/*
 * A Jabberwocky variant that starts walking its route on Start and can be sent to a sleep
 * waypoint. Sleep marks it asleep, plays the sleep animation and sets the matching level fact. Its
 * saved state holds only the isSleep flag, and the save/load pair passes that same object back and
 * forth.
 */
using UnityEngine;

public class AngryJabberwockyLevel5Var2 : Jabberwocky 
{
	public VikingControl viking;
	public WayPoint sleepPoint;
	
	private AngryJabberwockyLevel5Var2.State state = new AngryJabberwockyLevel5Var2.State();
	
	private const float KILL_DISTANCE = 1f;
	
	private const string SLEEP_ANIMATOR_TRIGGER = "Sleep";
	

    public override void Start()
    {
		StartWalk();
    }

	private void StartWalk()
	{
		walker.StartWalk(false);
		Run();
	}

	[ContextMenu("Go to sleep")]
	public void GoToSleepPlace()
	{
		// Swapping the walker's start waypoint before restarting the walk sends it to sleepPoint
		// instead of its usual route.
		walker.startWayPont = sleepPoint;
		walker.StartWalk(false);
		LevelManager.SetFact(Fact.JabberwockySendToSleep, true, false);
	}

	public void Sleep()
	{
		state.isSleep = true;
		animator.SetTrigger(SLEEP_ANIMATOR_TRIGGER);
		LevelManager.SetFact(Fact.JabberwockySleep, true, false);
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		// A state of any other type casts to null here.
		state = scriptState as AngryJabberwockyLevel5Var2.State;
	}

	public override ScriptState SaveToState()
	{
		return state;
	}
	
	[System.Serializable]
	private class State: ScriptState
	{
		public bool isSleep;
	}
}
