/*
 * At Start, rebuilds the top of a rope made of child bodies. It collects the children in order as
 * chains, makes their colliders solid and small, and sets drag. It then re-joints the first chain
 * so it hangs from both the second chain and a virtual rope body placed at its position. RopeTaken
 * and RopeReleased only raise events, which start with empty handlers so they can be invoked
 * without null checks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class RopeParent : MonoBehaviour
{

    public float maxHeight;
    public bool climbOnAirEnabled;
    public bool swingEnabled;
    public bool autoClimb;
    public GameObject virtualRope;
    public float swingForce = 10f;
    public float climbingSpeed = 6f;
    public float chainLength;
    public Vector2 anchor;
    public bool isEnabledForClimb = true;

    public event Action onRopeTaken = () => { };
    public event Action onRopeReleased = () => { };
    public List<Transform> chains = new List<Transform>();
    public bool jumpEnabled = true;
    public bool nearWall = true;

    public void Start()
    {
        foreach (var ch in transform)
        {
            // Children are taken in hierarchy order, so the first child becomes chains[0].
            chains.Add((Transform)ch);
            var circleCollider = ((Transform)ch).GetComponent<CircleCollider2D>();
            circleCollider.isTrigger = false;
            circleCollider.radius = 0.05f;
            ((Transform)ch).GetComponent<Rigidbody2D>().drag = 1;
            ((Transform)ch).GetComponent<Rigidbody2D>().angularDrag = 0;
        }
        // Needs at least three children, because chains[1] and chains[2] are read below. Spacing
        // comes from the first two.
        chainLength = (chains[1].position - chains[0].position).magnitude;

        virtualRope.transform.position = chains[0].transform.position;
        // The virtual rope's hinge body is moved too, so both sit at the first chain.
        var virtualRb = virtualRope.GetComponent<HingeJoint2D>().connectedBody;
        virtualRb.transform.position = chains[0].transform.position;

        // Removes the hinge on chains[1] that pointed at chains[0]. First throws if there is no
        // such hinge.
        Destroy(chains[1].GetComponents<HingeJoint2D>().First(x => x.connectedBody.transform == chains[0]));

        // The hinge from chains[1] to chains[2] supplies the anchor offsets copied below, and
        // anchor records them.
        var top = chains[1].GetComponents<HingeJoint2D>().First(x => x.connectedBody.transform == chains[2]);

        // Reverses the removed link: chains[0] now hangs onto chains[1] with the copied anchors
        // and is made dynamic.
        var joint = chains[0].gameObject.AddComponent<HingeJoint2D>();
        joint.autoConfigureConnectedAnchor = false;
        joint.connectedBody = chains[1].GetComponent<Rigidbody2D>();
        joint.anchor = anchor = top.anchor;
        joint.connectedAnchor = top.connectedAnchor;
        chains[0].GetComponent<Rigidbody2D>().isKinematic = false;

        // A second hinge ties chains[0] to the virtual body, using the opposite of the copied
        // anchor.
        var joint2 = chains[0].gameObject.AddComponent<HingeJoint2D>();
        joint2.connectedBody = virtualRb;
        joint2.anchor = -top.anchor;
        joint2.autoConfigureConnectedAnchor = false;
    }

    public void RopeTaken()
    {
        onRopeTaken();
    }

    public void RopeReleased()
    {
        onRopeReleased();
    }
}
