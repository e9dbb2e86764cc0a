/*
 * Runs Action at most once: Invoke sets the saved isInvoked flag first, so later calls do nothing,
 * including after the state is restored.
 */
using UnityEngine;
using System;

public abstract class SingleActionBase : DieWithGloryScript {

	[Serializable]
	class State : ScriptState
	{
		public bool isInvoked;
	}
	State state = new State();

	protected override void LoadFromState (ScriptState scriptState) {
		state = scriptState as State;
	}

	public override ScriptState SaveToState () {
		return state;
	}
	
	public void Invoke () {
		if (!state.isInvoked) {
			state.isInvoked = true;
			Action();
		}
	}

	protected virtual void Action () {}
}
