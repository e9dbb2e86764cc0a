/*
 * Trigger on a child object that turns the viking's collisions with the parent's colliders on
 * (closed) or off, according to eventType and actionType. Each real change is announced through
 * onSwitch. It tracks which colliders are inside, so an exit counts only when none of an object's
 * colliders remain. The on state is saved and restored through the DieWithGloryScript hooks.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class SemicolliderTrigger : DieWithGloryScript {
	[Serializable]
	public class State : ScriptState {
		public bool on = false;
	}
	public event Action<bool, GameObject> onSwitch;
	Collider2D[] colliders;
	public enum EventType { OnEnter, OnExit, OnStay, OnStayDown}
	public enum ActionType { Open, Close, OpenIfDown }
	public EventType eventType;
	public ActionType actionType;
	/// <summary>
	/// Colliders currently inside this trigger, from any object.
	/// </summary>
	HashSet<Collider2D> inside = new HashSet<Collider2D>();

	public override ScriptState SaveToState ()
	{
		return new State() {
			on = ClosedFor(SceneManager.viking),
		};
	}

	protected override void LoadFromState (ScriptState scriptState)
	{
		var state = scriptState as State;
		Switch(state.on, SceneManager.viking);
	}

	public override void Awake() {
		base.Awake();
		// The colliders to switch belong to the parent, so this component must sit on a child.
		colliders = transform.parent.GetComponents<Collider2D>();
	}

	bool On() {
		// Close always closes and Open never does. OpenIfDown closes unless down is held, so
		// holding down opens it.
		return actionType == ActionType.Close || (actionType == ActionType.OpenIfDown && !WantMoveDown());
	}

	bool WantMoveDown() {
		// Down counts once the vertical axis goes below -0.4.
		return CustomInput.GetAxis(InputAxises.Vertical) < -0.4;
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject == SceneManager.viking) {
			if (eventType == EventType.OnStay) {
				Switch(On(), other.gameObject);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		inside.Add(other);
		if (other.gameObject == SceneManager.viking) {
			if (eventType == EventType.OnEnter) {
				// Enter and exit check only for Close, so OpenIfDown acts like Open here.
				Switch(actionType == ActionType.Close, other.gameObject);
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		inside.Remove(other);
		// For example, a viking with two colliders that withdraws one still counts as inside and
		// does not exit.
		if (!Inside(other.gameObject)) {
			this.OnExit(other.gameObject);
		}
	}

	void OnExit(GameObject gameObject) {
		if (gameObject == SceneManager.viking) {
			if (eventType == EventType.OnExit) {
				Switch(actionType == ActionType.Close, gameObject);
			}
		}
	}


	bool Inside(GameObject gameObject) {
		return gameObject.GetComponents<Collider2D>().Any(col => inside.Contains(col));
	}

	void Switch(bool on, Collider2D other) {
		colliders.ToList().ForEach(c => {
			Physics2D.IgnoreCollision(c, other, !on);
		});
	}

	public bool ClosedFor(GameObject gameObject) {
		// Compares only the object's first collider against the parent's first collider.
		return !Physics2D.GetIgnoreCollision(gameObject.GetComponent<Collider2D>(), colliders.First());
	}

	void Switch(bool on, GameObject gameObject) {
		// Returns early when already in the wanted state, so onSwitch fires only on a real change.
		if (ClosedFor(gameObject) == on) {
			return;
		}
		Array.ForEach(gameObject.GetComponents<Collider2D>(), col => {
			Switch(on, col);
		});
		if (onSwitch != null) {
			onSwitch(on, gameObject);
		}
	}
}
