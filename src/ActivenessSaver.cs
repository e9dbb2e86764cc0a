/*
 * Persists whether a target GameObject is active. SaveToState copies its activeSelf flag into the
 * state, and LoadFromState reapplies it with SetActive.
 */
using UnityEngine;
using System;

public class ActivenessSaver : DieWithGloryScript
{
    [Serializable]
    public class State: ScriptState {
        public bool active;
    }
    public GameObject target;
    public State state;

    public override void Awake()
    {
        base.Awake();
    }

    override protected void LoadFromState(ScriptState scriptState) {
        state = scriptState as State;
        target.SetActive(state.active);
    }

    public override ScriptState SaveToState() {
        state.active = target.activeSelf;
        return state;
    }
}
