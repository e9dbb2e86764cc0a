/*
 * Flowers that turn a carried pot into a flower pot. With the pot, activation starts ShowActivity
 * with FillThePot, marks the flowers used and succeeds. Without it, the flowers dialog plays only
 * until they have been used or the bees caught, and after that activation fails. Predict follows
 * the same three branches.
 */
using System;
using UnityEngine;

// The flower to fill the pot
public class Flowers : ActivatableObject
{
	State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool used;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (scriptState as State);
	}

	public override ScriptState SaveToState() { return state; }

	protected override ActivationResult ActivateInternal()
	{
		if (SceneManager.inventory.Contains(ItemName.POT))
		{
			StartCoroutine(ShowActivity(FillThePot));
			// used is set at once, before the coroutine calls FillThePot.
			state.used = true;
			return ActivationResult.Successful;
		}
		// Если ни разу не лазил - скажи, что можешь что-то взять
		else if (!state.used && !LevelManager.ContainsFact(Fact.BeesCaught))
		{
			SceneManager.Dialogs.script.many("flowers");
			return ActivationResult.Dialog;
		}
		return ActivationResult.Failed;
	}

	public override ActivationResult Predict()
	{
		if (SceneManager.inventory.Contains(ItemName.POT))
		{
			return ActivationResult.Successful;
		}
		else if (!state.used && !LevelManager.ContainsFact(Fact.BeesCaught))
		{
			return ActivationResult.Dialog;
		}
		return ActivationResult.Failed;
	}

	public void FillThePot()
	{
		// The plain pot is spent before the flower pot is added.
		SceneManager.inventory.Spend(ItemName.POT);
		SceneManager.inventory.Pick(ItemName.POT_FLOWER);
	}
}
