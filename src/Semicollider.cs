/*
 * Controls whether the viking collides with this object's colliders through a
 * SemicolliderSwitcher. It applies collidePlayerInitially at Start and saves or restores the
 * closed flag through the DieWithGloryScript state hooks. Awake must create the switcher before
 * LoadFromState or Start use it.
 */
using UnityEngine;
using System.Linq;
using System;

public class Semicollider : DieWithGloryScript {
	[Serializable]
	public class State : ScriptState {
		public bool closed = false;
	}
	State state = new State();
	public bool collidePlayerInitially = false;
	SemicolliderSwitcher switcher;

	protected override void LoadFromState (ScriptState scriptState)
	{
		this.state = (State)scriptState;
		this.switcher.Switch(state.closed);
	}
	public override ScriptState SaveToState ()
	{
		// Reads the live physics state rather than a tracked flag.
		state.closed = switcher.Closed();
		return state;
	}

	public override void Awake() {
		base.Awake();
		switcher = new SemicolliderSwitcher(this.GetComponents<Collider2D>().ToList());
	}

	public override void Start() {
		base.Start();
		switcher.Switch(collidePlayerInitially);
	}
}
