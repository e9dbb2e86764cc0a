/*
 * Carries MovingPlatformObject riders by reparenting them on collision enter and unparenting them
 * on exit, and keeps a list of current riders.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : DieWithGloryScript
{
    protected List<MovingPlatformObject> platformObjects;

    public override void Awake()
    {
        base.Awake();
        platformObjects = new List<MovingPlatformObject>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Objects without the component give null, which AttachMovingObject ignores.
        MovingPlatformObject moveObj = coll.gameObject.GetComponent<MovingPlatformObject>();
        AttachMovingObject(moveObj, true);
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        MovingPlatformObject moveObj = coll.gameObject.GetComponent<MovingPlatformObject>();
        AttachMovingObject(moveObj, false);
    }

    protected void AttachMovingObject(MovingPlatformObject moveObj, bool attach)
    {
        if (moveObj != null)
        {
            // Attaches only a rider with no parent, and detaches only one parented to this
            // platform's parent. Other cases change nothing, so a rider held elsewhere is neither
            // taken nor released.
            if ((attach && moveObj.transform.parent != null) || 
                (!attach && moveObj.transform.parent != transform.parent))
            {
                return;
            }

            moveObj.onPlatform = attach;
            // Riders go under the platform's parent, not the platform itself, so they follow the
            // parent's motion.
            moveObj.transform.SetParent(attach ? transform.parent : null);
            // Clears z rotation so the rider stays upright when it gets on or off.
            moveObj.transform.localEulerAngles = new Vector3(moveObj.transform.localEulerAngles.x, 
                                                             moveObj.transform.localEulerAngles.y, 
                                                             0);
            if (attach)
            {
                platformObjects.Add(moveObj);
            }
            else
            {
                platformObjects.Remove(moveObj);
            }
        }
    }
}
