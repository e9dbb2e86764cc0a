/*
 * Each frame, releases the rope control from the rope when all three hold: the control is inside
 * this area, the rope block is at maxBalance, and the control hangs on the block's freeRope.
 */
using UnityEngine;

public class RopeBlockJumpOffArea : RectBehaviour
{
    [SerializeField]
    SimpleRopeControl targetRopeControl;
    [SerializeField]
    RopeBlockSystem ropeBlock;

	// Update is called once per frame
	void Update () {
        if (AreaContains(targetRopeControl.transform.position))
        {
            // The null check comes before reading Rope, so a control with no chain is skipped.
            if (ropeBlock.CurrentBalance == ropeBlock.maxBalance 
                && targetRopeControl.currentChain != null 
                && targetRopeControl.currentChain.Rope == ropeBlock.freeRope)
            {
                targetRopeControl.Release();
            }
         }
	}
}
