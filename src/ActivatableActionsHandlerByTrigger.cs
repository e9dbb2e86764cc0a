/*
 * An actions handler driven by the viking entering or leaving this object's 2D trigger. The
 * detection flag lives in a serializable State, so it is saved and restored with the object's
 * script state.
 */
using UnityEngine;
using System;

public class ActivatableActionsHandlerByTrigger : ActivatableActionsHandlerBase {

	[Serializable]
	public class State : ScriptState {
		public bool playerDetected;
	}
	public State state;

	protected override void LoadFromState (ScriptState scriptState)
	{
		// A state of any other type becomes null through the as cast.
		state = scriptState as State;
	}
	public override ScriptState SaveToState()
	{
		// The live State object itself is returned, so later trigger changes update what was
		// handed out.
		return state;
	}
	protected override bool IsVisible()
	{
		return base.IsVisible() && state.playerDetected;
	}

	protected override bool Focused()
	{
		return state.playerDetected;
	}

	void OnTriggerEnter2D (Collider2D coll) {
		// Only the viking's object sets or clears detection.
		if(coll.gameObject == SceneManager.viking){
			state.playerDetected = true;
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if(coll.gameObject == SceneManager.viking){
			state.playerDetected = false;
		}
	}
}
