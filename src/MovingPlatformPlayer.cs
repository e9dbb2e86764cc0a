/*
 * Keeps the player rider upright. If a VikingControl is present, a per-frame loop zeroes the z
 * rotation while no move command is active.
 */
using System.Collections;
using UnityEngine;

public class MovingPlatformPlayer : MovingPlatformObject
{
    private VikingControl control;
    public bool needToUpdateFacing = true;
    
    void Awake()
    {
        control = GetComponent<VikingControl>();

        if (control != null)
        {
            StartCoroutine(UpdateFacingRoutine());
        }
    }

    IEnumerator UpdateFacingRoutine()
    {
        // Setting needToUpdateFacing false ends the loop for good, since it is only started in
        // Awake.
        while (needToUpdateFacing)
        {
            // Rotation is reset only when idle; during a move command it is left as the control
            // sets it.
            if (control.moveCommand == null)
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
                                                         transform.localEulerAngles.y, 
                                                         0);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
