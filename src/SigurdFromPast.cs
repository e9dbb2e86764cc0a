/*
 * Lets the player give a battery to Sigurd in the past. Activation fails once GiveBatteryToPast is
 * set. With a battery it plays a dialog whose callback spends the battery and sets the fact, and
 * without one it plays a dialog whose callback collapses the TimeMachine continuum. Ready and
 * Predict follow the same three cases.
 */
using UnityEngine;

public class SigurdFromPast : ActivatableObject
{
	#region State class
	[System.Serializable]
	public class State: ScriptState
	{
	}
	#endregion
	
	private State state = new State();

	public override ScriptState SaveToState()
	{
		return state;
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as State;
	}
	
	public override void Start()
	{
		base.Start();
	}

	protected override ActivationResult ActivateInternal()
	{
		if(LevelManager.ContainsFact(Fact.GiveBatteryToPast))
		{
			return ActivationResult.Failed;
		}
		else if(SceneManager.inventory.Contains(ItemName.BATTERY) && !LevelManager.ContainsFact(Fact.GiveBatteryToPast))
		{
			SceneManager.Dialogs.script.many("sigurdFromPast", delegate(string result)
			{
				SceneManager.inventory.Spend(ItemName.BATTERY);
				LevelManager.SetFact(Fact.GiveBatteryToPast, true);
			});

			return ActivationResult.Successful;
		}
		else
		{
            SceneManager.Dialogs.script.many("sigurdFromPastNoBattery", delegate(string result)
            {
                FindObjectOfType<TimeMachine>().CollapseContinuum();
            });

            return ActivationResult.Successful;
		}
	}

	public override bool Ready ()
	{
		// Returns false only once GiveBatteryToPast is set; both other cases return true.
		if(LevelManager.ContainsFact(Fact.GiveBatteryToPast))
		{
			return false;
		}
		else if(SceneManager.inventory.Contains(ItemName.BATTERY) && !LevelManager.ContainsFact(Fact.GiveBatteryToPast))
		{
			return true;
		}

		return true;
	}

    public override ActivationResult Predict()
    {
        if (LevelManager.ContainsFact(Fact.GiveBatteryToPast))
        {
            return ActivationResult.Failed;
        }
        else if (SceneManager.inventory.Contains(ItemName.BATTERY) && !LevelManager.ContainsFact(Fact.GiveBatteryToPast))
        {
            // ItemUse covers the battery case, and Dialog covers the no-battery case, which also
            // opens a dialog.
            return ActivationResult.ItemUse;
        }

        return ActivationResult.Dialog;
    }
}
