/*
 * Keeps one saved flag for the red knight's helmet. RemoveRockDeathDialog clears the flag and
 * destroys the DeadKnightDialog child. Loading a state with the flag cleared calls it again, so
 * the dialog stays gone after a reload.
 */
using UnityEngine;
using System;

public class RedKnightHelmet : DieWithGloryScript {

    [System.Serializable]
    public class RedKnightHelmetState : ScriptState {
        public bool rockDeathDialog = true;
    }

    private RedKnightHelmetState state = new RedKnightHelmetState();

    protected override void LoadFromState(ScriptState scriptState) {
        state = scriptState as RedKnightHelmetState;
        if (!state.rockDeathDialog) {
            RemoveRockDeathDialog();
        }
    }

    public override ScriptState SaveToState() {
        return state;
    }

    public override void Start() {
        base.Start();
    }

    public void RemoveRockDeathDialog() {
        state.rockDeathDialog = false;
        Destroy(transform.Find("DeadKnightDialog").gameObject);
    }
}
