/*
 * Drives the cart man's conversation through three stages, keyed on the told flag and whether the
 * gate has opened. The first talk sets told. Both the first talk and the gates-fixed talk have a
 * result callback that sends the cart away and saves lastTold. After that, Ready returns false and
 * ActivateInternal fails.
 */
using System;
using UnityEngine;

// The bearded man on the cart
public class BeardedMan : ActivatableObject
{
	public Gate gate;
	public Cart cart;

	/// <summary>
	/// told lives outside State, so only lastTold is part of the saved data.
	/// </summary>
	public bool told;

	State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool lastTold;
	}

	public override ScriptState SaveToState() { return state; }
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (scriptState as State);
	}

	protected override ActivationResult ActivateInternal()
	{
		// Уже слышал
		if (state.lastTold)
			return ActivationResult.Failed;

		// Видел триггер на ворота и был у входа на балкон
		if (told && gate.state.opened)
		{
			// The checkpoint is taken before the final dialog starts.
			Singleton<LevelManager>.Instance.OnCheckPoint("CartDialog", false);
			SceneManager.Dialogs.script.runDialog("cartManGatesFixed", result =>
			{
				cart.OnVikingSaidGatesOpened();
				state.lastTold = true;
			});
		}
		else if (told)
		{
			SceneManager.Dialogs.script.runDialog("cartManGatesNotFixed");
		}

		// Даже не заходил на балкон
		else
		{
			if (LevelManager.ContainsFact(Fact.OpenGates))
				Singleton<LevelManager>.Instance.OnCheckPoint("CartDialog", false);
			SceneManager.Dialogs.script.runDialog("cartManFirst", result =>
			{
				cart.OnVikingSaidGatesOpened();
				state.lastTold = true;
			});
			// CabbyTalkedFirst is only set if the bell has not rung first; Bell and CageDoor
			// record their own first-action facts the same way.
			if (!LevelManager.ContainsFact(Fact.BellRingedFirst))
				LevelManager.SetFact(Fact.CabbyTalkedFirst);
			told = true;
		}

		LevelManager.SetFact(Fact.TalkWithManOnCart);

		// lastTold is set only inside the dialog callbacks, so this reports Successful only if one
		// of them has already run.
		return state.lastTold ? ActivationResult.Successful : ActivationResult.PartialSuccess;
	}

	public override bool Ready()
	{
		if (state.lastTold)
			return false;
		return true;
	}
}
