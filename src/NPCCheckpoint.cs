using System;
using UnityEngine;
using USS;

/*<summary>
*   A checkpoint which waits for NPC to reach the position.
*   Then it executes the "checkpointAction" which does stuff and sets finished to true.
*</summary>
*/
public class NPCCheckpoint : DieWithGloryScript {

    /// <summary>
    /// Position of this checkpoint along the NPC's route.
    /// </summary>
    public int routeOrder = 0;
    public System.Action action;
    public bool finished = false;
    public bool needToMoveFromCheckPoint = false;
    public float distanceToCheckpoint = 0;

    [Serializable]
    public class NPCCheckpointState : ScriptState {
        public bool finished; 
    }

    /// <summary>
    /// Subclasses that wrap this state must pass in the inner NPCCheckpointState, or the cast gives
    /// null.
    /// </summary>
    override protected void LoadFromState(ScriptState scriptState) {
        NPCCheckpointState state = scriptState as NPCCheckpointState;
        finished = state.finished;
    }

    public override ScriptState SaveToState() {
        return new NPCCheckpointState{
            finished=finished
        };
    }

    public override void Start() {
        base.Start();
    }
    /// <summary>
    /// Called when the NPC reaches the checkpoint; subclasses set finished.
    /// </summary>
    public virtual void ExecuteCheckpointActionWithNPC(GameObject npc) {}
}
