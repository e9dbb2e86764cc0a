/*
 * Records whether the object still exists. OnDestroy marks the state not alive, and loading a
 * state marked not alive destroys the object again.
 */
using System;
using UnityEngine;

public class ExistenceSaver : DieWithGloryScript
{
    [Serializable]
    public class ExistenceSaverState : ScriptState {
        public bool alive = true;
    }
    public ExistenceSaverState state = new ExistenceSaverState();

    override protected void LoadFromState(ScriptState scriptState) {
        state = scriptState as ExistenceSaverState;
        if (!state.alive) {
            Destroy(gameObject);
        }
    }
    public override ScriptState SaveToState() {
        return state;
    }

    protected void OnDestroy() {
        state.alive = false;
    }
}
