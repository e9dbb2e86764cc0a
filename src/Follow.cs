/*
 * Places the object at the target's position plus delta, also in edit mode. LateUpdate runs after
 * the frame's Update calls, so it sees where the target moved this frame, and each fixed axis
 * keeps the object's own coordinate instead.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
    public Transform target;
    public Vector3 delta;
    public bool fixX;
    public bool fixY;
    public bool fixZ;

    [ContextMenu("Update Position")]
    public void UpdatePosition()
    {
        if (target != null)
        {
            // Example: target at (5,2,0), delta (0,1,0), fixZ set and own z 3 gives (5,3,3).
            transform.position = new Vector3(fixX ? transform.position.x : target.position.x,
                fixY ? transform.position.y : target.position.y,
                fixZ ? transform.position.z : target.position.z) + delta;
        }
    }

    void LateUpdate()
    {
        UpdatePosition();
    }
}
