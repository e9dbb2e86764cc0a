/*
 * A Jabberwocky variant the viking can catch with the net gun. ActivateInternal and Predict use
 * the same test: not yet caught and a net gun in the inventory. Catch locks controls, faces the
 * viking and plays the net-gun activity. Its finish action stops the walker, marks the creature
 * caught and plays the catch animation. Two seconds later it sets the caught fact and completes
 * the angry-bard quest. isPreparingToCatch is set when the activity's animation starts, and it
 * gates PrepareToCatch.
 */
using System.Collections;
using UnityEngine;

public class AngryJabberwockyLevel5Var3 : Jabberwocky 
{
	public VikingControl viking;
	public WayPoint sleepPoint;
	
	private AngryJabberwockyLevel5Var3.State state = new AngryJabberwockyLevel5Var3.State();
	
	private const float KILL_DISTANCE = 1f;
	private const string CATCH_ANIMATOR_TRIGGER = "Catch";
	

    public override void Start()
    {
		StartWalk();
    }
	
	protected override ActivationResult ActivateInternal ()
	{
		if (!state.isCatched && SceneManager.inventory.Contains(ItemName.NET_GUN))
		{
			Catch();
			return ActivationResult.Successful;
		}
		
		return ActivationResult.Failed;
	}

	/// <summary>
	/// Keeps the same condition as ActivateInternal so the predicted result matches what activation
	/// does.
	/// </summary>
	public override ActivationResult  Predict ()
	{
		if (!state.isCatched && SceneManager.inventory.Contains(ItemName.NET_GUN))
		{
			return ActivationResult.Successful;
		}
		
		return ActivationResult.Failed;
	}
	
	private void StartWalk()
	{
		walker.StartWalk(false);
		Run();
	}

	[ContextMenu("Catch")]
	public void Catch()
	{
		SceneManager.vikingControl.LockControlsBy(this);
		// Forces the viking's facing with SetFacing(false) before the shooting activity plays.
		SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(false);
		SceneManager.inventory.HandleAnimationItems(true, ItemName.NET_GUN);
		StartCoroutine(
			ShowActivity(
			    null,
			    () => state.isPreparingToCatch = true,
			    ItemName.NET_GUN,
			    null,
			    finishAction: () =>
			    {
					SceneManager.inventory.DeselectAnimationItems();
					walker.StopWalk();
					state.isCatched = true;
					animator.SetTrigger(CATCH_ANIMATOR_TRIGGER);
					StartCoroutine(CatchRoutine());
			    	// Controls are unlocked last, after isCatched is set, so any later activation
			    	// sees the caught flag and fails.
			    	SceneManager.vikingControl.UnlockControls(this);
				}));
	}

	public void PrepareToCatch()
	{
		// Does nothing until the activity's animation-start callback has set the flag, so calls
		// outside a catch are ignored.
		if (state.isPreparingToCatch)
		{
			SceneManager.vikingControl.vikingAnimation.Shoot();
		}
	}
	
	private IEnumerator CatchRoutine()
	{
		yield return new WaitForSeconds(2f);
		LevelManager.SetFact(Fact.JabberwockyCatched, true, false);
		QuestManager.CompleteQuestWithName(QuestName.GetRidOfJabberwockyBardAngry);
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as AngryJabberwockyLevel5Var3.State;
	}

	public override ScriptState SaveToState()
	{
		return state;
	}
	
	[System.Serializable]
	private class State: ScriptState
	{
		public bool isPreparingToCatch;
		public bool isCatched;
	}
}
