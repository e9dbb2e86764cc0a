/*
 * Makes the rope control jump off in jumpDirection, from -1 to 1, whenever it is inside this area
 * and holds a chain of targetRope. The check runs every frame.
 */
using UnityEngine;

public class RopeJumpOffArea : RectBehaviour
{
    [SerializeField]
    SimpleRopeControl targetRopeControl;
    [SerializeField]
    Rope targetRope;
    [Range(-1f, 1f)]
    public float jumpDirection;

	// Update is called once per frame
	void Update () {
        if (AreaContains(targetRopeControl.transform.position))
        {
            if (targetRopeControl.currentChain != null && targetRope == targetRopeControl.currentChain.Rope)
            {
                targetRopeControl.JumpOff(jumpDirection, false);
            }
         }
	}
}
