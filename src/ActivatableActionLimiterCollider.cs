/*
 * Saves and restores the enabled state of this object's colliders through ScriptState: the first
 * collider's state is saved and, on load, applied to all of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivatableActionLimiterCollider : DieWithGloryScript {
	[System.Serializable]
	public class LimiterState : ScriptState {
		public bool isEnabled;
	}
	private List<Collider2D> colliders;

	public override ScriptState SaveToState () {
		return new LimiterState() {
			isEnabled = colliders[0].enabled
		};
	}

	protected override void LoadFromState (ScriptState scriptState) {
		LimiterState state = scriptState as LimiterState;
		if (state != null) {
			colliders.ForEach(c => c.enabled = state.isEnabled);
		}
	}

	public override void Awake () {
		base.Awake();
		// SaveToState reads colliders[0], so at least one Collider2D must be present.
		colliders = GetComponents<Collider2D>().ToList();
	}
}
