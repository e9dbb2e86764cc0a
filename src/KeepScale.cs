/*
 * After each frame's updates, copies the parent's local scale onto this object and sets its local
 * rotation to the parent's negated Euler angles.
 */
using UnityEngine;

public class KeepScale : MonoBehaviour {

	void LateUpdate()
    {
        transform.localScale = new Vector3(transform.parent.localScale.x, transform.parent.localScale.y, transform.parent.localScale.z);
        transform.localEulerAngles = new Vector3(-transform.parent.localEulerAngles.x, -transform.parent.localEulerAngles.y, -transform.parent.localEulerAngles.z);    
    }
}
