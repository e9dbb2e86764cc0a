/*
 * Persists whether a Behaviour is enabled, copying target.enabled into the state on save and back
 * onto the target on load.
 */
using System;
using UnityEngine;

public class EnableSaver : DieWithGloryScript
{
    [Serializable]
    public class State: ScriptState {
        public bool enabled;
    }
    public Behaviour target;
    public State state;

    public override void Awake()
    {
        base.Awake();
    }

    override protected void LoadFromState(ScriptState scriptState) {
        state = scriptState as State;
        target.enabled = state.enabled;
    }

    public override ScriptState SaveToState() {
        state.enabled = target.enabled;
        return state;
    }
 
}
