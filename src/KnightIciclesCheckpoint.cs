/*
 * When the NPC arrives, sets the knight's floating platform to Parked and marks the checkpoint
 * finished at once.
 */
using USS;
using UnityEngine;

/*<summary>
*   Parks the platform.
*</summary>
*/

public class KnightIciclesCheckpoint : NPCCheckpoint {

    public KnightFloatingPlatform knightPlatform;

    public override void ExecuteCheckpointActionWithNPC(GameObject npc)
    {
        base.ExecuteCheckpointActionWithNPC(npc);

        knightPlatform.platformState = PlatformState.Parked;
        finished = true;
    }
}
