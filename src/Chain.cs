/*
 * At Start, adds a disabled 2D hinge joint to this link and records its parent as the rope,
 * replacing any inspector values.
 */
using UnityEngine;

public class Chain : MonoBehaviour {
    public HingeJoint2D externalJoint;
    public Transform ropeParent;

    void Start () {
        externalJoint = gameObject.AddComponent<HingeJoint2D>();
        externalJoint.enabled = false;
        ropeParent = transform.parent;
    }
}
