/*
 * When the NPC arrives, finishes at once, ends the platform's flight, and puts the red knight into
 * its dangling pose at a fixed position, facing right.
 */
using UnityEngine;
using USS;

/*<summary>
*   Returns the red knight back.
*</summary>
*/

public class KnightPlatformBackCheckpoint : NPCCheckpoint {

    public KnightFloatingPlatform knightPlatform;
    public RedKnight redKnight;

    private static readonly Vector3 RED_KNIGHT_HANG_POSITION = new Vector3(13.32f, 8.31f, 0);

    public override void ExecuteCheckpointActionWithNPC(GameObject npc)
    {
        base.ExecuteCheckpointActionWithNPC(npc);

        finished = true;

        knightPlatform.FinishFlight();

        redKnight.Dangle();
        redKnight.transform.position = RED_KNIGHT_HANG_POSITION;
        redKnight.FlipToDirection(Vector3.right);
    }

}
