/*
 * Checkpoint that finishes as soon as its action runs for the arriving NPC.
 */
using USS;
using UnityEngine;

public class KnightPlatformCheckpoint : NPCCheckpoint
{
    public override void ExecuteCheckpointActionWithNPC(GameObject npc)
    {
        base.ExecuteCheckpointActionWithNPC(npc);

        finished = true;
    }
}
