/*
 * Checkpoint that counts as finished only once the door is open. Start finds the Door in the
 * scene, and Update mirrors door.opened into finished every frame. The checkpoint action also
 * starts a polling coroutine, which is recorded in coroutinesState so it can be restarted after a
 * load. The saved state wraps the base NPCCheckpoint state together with that coroutine list.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using USS;
using System;

/*<summary>
*   A slightly modified NPCCheckpoint, which waits while the door is closed
*   and sets finished to true after that time.
*</summary>
*/
public class KnightDoorCheckpoint: NPCCheckpoint
{
    /// <summary>
    /// Seconds between door checks; with 0 the check repeats every frame.
    /// </summary>
    public float waitTime = 0f;
    private Door door;

    [Serializable]
    public class KnightDoorCheckpointState : ScriptState {
       public ScriptState baseState;
       public CoroutinesState coroutinesState;
    }

    override protected void LoadFromState(ScriptState scriptState) {
        KnightDoorCheckpointState state = scriptState as KnightDoorCheckpointState;
        base.LoadFromState(state.baseState);
        coroutinesState = state.coroutinesState;
        // Maps the saved coroutine name to its method so LoadCoroutines can resume the wait after
        // a load.
        LoadCoroutines(coroutinesState, new Dictionary<string, Func<CoroutineState, IEnumerator>>{
            {"WaitForDoorToOpen", WaitForDoorToOpen},
        });
    }

    public override ScriptState SaveToState() {
        return new KnightDoorCheckpointState{
            coroutinesState = coroutinesState,
            baseState = base.SaveToState()
        };
    }

    public override void Start()
    {
        door = FindObjectOfType<Door>();
        base.Start();
    }

    void Update()
    {
        finished = door.opened;
    }

    public override void ExecuteCheckpointActionWithNPC(GameObject npc)
    {
        base.ExecuteCheckpointActionWithNPC(npc);
        var coroutine = new CoroutineState("WaitForDoorToOpen", "start");
        // The record is added before the coroutine starts, so a save taken mid-wait includes it.
        // The coroutine removes the record once the door opens.
        coroutinesState.coroutines.Add(coroutine);
        StartCoroutine(WaitForDoorToOpen(coroutine));
    }

    private IEnumerator WaitForDoorToOpen(CoroutineState state)
    {
        while (!door.opened)
        {
            yield return new WaitForSeconds(waitTime);
        }
        finished = true;
        coroutinesState.coroutines.Remove(state);
    }
}
