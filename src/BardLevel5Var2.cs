/*
 * A bard NPC that starts asleep and goes through three stages. While asleep, he runs a nightmare
 * dialog and swaps quests. A full plate wakes him once the nightmare quest fact exists. After
 * that, a dialog sends him running to calm the jabberwocky. GoToJabberwocky locks the viking's
 * controls and later enables the camera offer. Both are released in RespondToFact when
 * LevelManager reports JabberwockySleep. Predict follows ActivateInternal branch for branch
 * without side effects.
 */
using System.Collections;
using UnityEngine;

public class BardLevel5Var2 : ActivatableNPC 
{

    #region Unity serialized fields

    public Animator animator;

	public WayPointWalker walker;
	
	public AngryJabberwockyLevel5Var2 jabberwocky;
	
	public CameraOffer cameraOffer;


    #endregion
	
	private const string PLAY_ANIMATOR_TRIGGER = "Play";
	private const string IDLE_ANIMATOR_TRIGGER = "Idle";
	private const string RUN_ANIMATOR_TRIGGER = "Run";
	private const string WAKE_UP_ANIMATOR_TRIGGER = "WakeUp";
	private const string LAYING_SLEEP_ANIMATOR_STATE = "LayingSleep";
	private const string TALK_ANIMATOR_BOOL = "Talk";
	private const string CLIMB_ANIMATOR_TRIGGER = "Climb";

	private const string NIGHTMARE_DIALOG = "bardNightmare";
	private const string JABB_SLEEP_DIALOG = "bardSleepJabb";
	
	private BardLevel5Var2.State state = new BardLevel5Var2.State();
	
	public override void Awake()
	{
		base.Awake();
		// Playing the LayingSleep state directly makes the bard start asleep whatever the
		// controller's default state is.
		animator.Play(LAYING_SLEEP_ANIMATOR_STATE);
	}
	
	#region Unity messages
	
	private void OnEnable()
	{
		// The handler is registered only while this component is enabled and is removed again in
		// OnDisable.
		Singleton<LevelManager>.Instance.OnFactDone += RespondToFact;

	}

	private void OnDisable()
	{
		// The null check covers teardown, when the LevelManager singleton may already be gone.
		if (Singleton<LevelManager>.Instance != null)
			Singleton<LevelManager>.Instance.OnFactDone -= RespondToFact;
	}


    protected void RespondToFact(Fact fact)
    {
        switch (fact)
		{
			// Releases the control lock taken in GoToJabberwocky and the camera offer enabled in
			// its dialog callback.
			case Fact.JabberwockySleep:
				cameraOffer.valueSetter.Active = false;
				SceneManager.vikingControl.UnlockControls(this);
				break;
		}
    }
	#endregion
	
	protected override ActivationResult ActivateInternal()
	{
		if (!state.isWoken)
		{
			if (SceneManager.inventory.Contains(ItemName.FULL_PLATE)
			    && LevelManager.ContainsFact(Fact.QuestBardNightmare))
			{
				WakeUp();
				// Waking only spends the plate and plays the animation; a later activation is
				// needed to send him to the jabberwocky.
				return ActivationResult.PartialSuccess;
			}
			else
			{
				RunDefaultDialog();
				// While he is asleep and the plate or the nightmare fact is missing, every
				// activation repeats this dialog and these quest calls.
				QuestManager.CompleteQuestWithName(QuestName.GetRidOfJabberwockyBardFriendly);
				QuestManager.AddQuest(QuestName.WakeUpBard);
				return ActivationResult.Dialog;
			}
		}
		else
		{
			// Activation fails while he is busy running to the jabberwocky or once the jabberwocky
			// has been sent to sleep.
			if (!state.isBusy && !LevelManager.ContainsFact(Fact.JabberwockySendToSleep))
			{
				GoToJabberwocky();
				return ActivationResult.Successful;
			}
			
		}
		return ActivationResult.Failed;
	}
	
	public override ActivationResult Predict()
	{
		if (!state.isWoken)
		{
			if (SceneManager.inventory.Contains(ItemName.FULL_PLATE)
			    && LevelManager.ContainsFact(Fact.QuestBardNightmare))
			{
				return ActivationResult.PartialSuccess;
			}
			else
			{
				return ActivationResult.Dialog;
			}
		}
		else
		{
			if (!state.isBusy && !LevelManager.ContainsFact(Fact.JabberwockySendToSleep))
			{
				return ActivationResult.Successful;
			}
			
		}
		return ActivationResult.Failed;
	}

	[ContextMenu("GoToJabberwocky")]
	private void GoToJabberwocky()
	{
		animator.SetBool(TALK_ANIMATOR_BOOL, true);
		SceneManager.vikingControl.LockControlsBy(this);

		DialogManager.RunDialog(JABB_SLEEP_DIALOG, 
		                        after: () =>
		                        {
			// These state and movement changes wait for the dialog's after callback, so the bard
			// starts running only once the dialog closes.
			state.isBusy = true;
			animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
			animator.SetBool(TALK_ANIMATOR_BOOL, false);
			walker.StartWalk(false);
			cameraOffer.valueSetter.Active = true;
		});
	}
	
	public void CalmJabberwocky()
	{
		animator.SetTrigger(PLAY_ANIMATOR_TRIGGER);
		StartCoroutine(CalmJabberwockyRoutine());
	}

	private IEnumerator CalmJabberwockyRoutine()
	{
		yield return new WaitForSeconds(1);
		// isBusy is cleared before GoToSleepPlace, which sets JabberwockySendToSleep; that fact
		// then stops ActivateInternal from sending him again.
		state.isBusy = false;
		jabberwocky.GoToSleepPlace();
	}
	
	private void WakeUp()
	{
		state.isWoken = true;
		animator.SetTrigger(WAKE_UP_ANIMATOR_TRIGGER);
		SceneManager.inventory.Spend(ItemName.FULL_PLATE);
	}

	private void RunDefaultDialog()
	{
		DialogManager.RunDialog(NIGHTMARE_DIALOG);
	}

	public void Run()
	{
		animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
	}
	
	public void Idle()
	{
		animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
	}

	public void Climb()
	{
		animator.SetTrigger(CLIMB_ANIMATOR_TRIGGER);
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as BardLevel5Var2.State;
	}

	public override ScriptState SaveToState()
	{
		 return state;
    }
	
	public void SetBusy(bool busy)
	{
		state.isBusy = busy;
	}
	
	[System.Serializable]
	private class State: ScriptState
	{
		public bool isWoken;
		public bool isBusy;
	}
}
