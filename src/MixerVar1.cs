/*
 * Runs a mixer that first needs a battery fitted and then turns mushrooms into a slipperiness
 * potion. ActivateInternal performs the step for the current stage, and Predict returns the
 * matching result without changing anything, so the two must keep the same branches. The saved
 * State carries batteryIn and visited, and LoadFromState shows or hides the battery model from
 * batteryIn.
 */
using UnityEngine;

public class MixerVar1 : ActivatableObject
{
	#region State class
	[System.Serializable]
	public class State: ScriptState
	{
		public bool batteryIn = false;
		public bool noDialog = false;
        /// <summary>
        /// Set by a failed activation, and a battery is accepted only after that. A player who
        /// arrives holding a battery therefore first hears the no-battery dialog and gets Failed,
        /// then inserts the battery on the next activation.
        /// </summary>
        public bool visited = false;
	}
	#endregion
	
	[SerializeField]
	private GameObject battery;
	private State state = new State();
	private Animator animator;

	private const string WORK_ANIMATOR_TRIGGER = "Work";

	public override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
	}

	public override ScriptState SaveToState()
	{
		return state;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as State;
		if (state != null)
		{
			battery.SetActive(state.batteryIn);
		}
	}
	
	protected override ActivationResult ActivateInternal()
	{
		if (!state.batteryIn)
		{
			if (SceneManager.inventory.Contains(ItemName.BATTERY) && state.visited)
			{
				state.batteryIn = true;
				battery.SetActive(true);
                SceneManager.inventory.Spend(ItemName.BATTERY);
				LevelManager.SetFact(Fact.PotionMade, true);
                LevelManager.SetFact(Fact.BatteryInsertedIntoMixer, true);
                    
				SceneManager.Dialogs.script.many("mixerInsertBattery");
				return ActivationResult.Successful;
			}
			else
			{
				SceneManager.Dialogs.script.many("mixerWithoutBattery");
                state.visited = true;
                return ActivationResult.Failed;
			}
		}
		else if (!LevelManager.ContainsFact(Fact.UpgradeTrap))
		{
			// With the battery in and UpgradeTrap not yet set, the mushrooms are spent at once,
			// and the potion is added by the callback given to ShowActivity.
			if (SceneManager.inventory.Contains(ItemName.MUSHROOMS))
			{
				SceneManager.inventory.Spend(ItemName.MUSHROOMS);

				animator.SetTrigger(WORK_ANIMATOR_TRIGGER);
				StartCoroutine(ShowActivity(() => { SceneManager.inventory.Pick(ItemName.SLIPPERNESS_POTION); }, null, ItemName.MUSHROOMS));

				return ActivationResult.Successful;
			}
			else
			{
				SceneManager.Dialogs.script.many("mixerWithBattery");
				return ActivationResult.Failed;
			}
		}

		// Reached once the battery is in and UpgradeTrap is set: no dialog is played and nothing
		// changes.
		return ActivationResult.Failed;
	}

	public override ActivationResult Predict()
	{
		if (!state.batteryIn)
		{
			if (SceneManager.inventory.Contains(ItemName.BATTERY) && state.visited)
			{
                return ActivationResult.Successful;
			}
			else
			{
				// Dialog here matches the branches of ActivateInternal that play a dialog and
				// return Failed.
				return ActivationResult.Dialog;
			}
		}
		else if (!LevelManager.ContainsFact(Fact.UpgradeTrap))
		{
			if (SceneManager.inventory.Contains(ItemName.MUSHROOMS))
			{
				return ActivationResult.Successful;
			}
			else
			{
				return ActivationResult.Dialog;
			}
		}

		return ActivationResult.Failed;
	}
}
