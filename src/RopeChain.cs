/*
 * One link of a Rope. At Awake it finds the Rope on its parent, and it holds the hinge, body and
 * collider that Rope resizes. ConnectWithNext points its joint at another link's body. With
 * updateChainDirection set, it polls its horizontal velocity at the end of every frame and raises
 * OnChainVelocityDirChanged when the sign changes.
 */
using UnityEngine;
using System.Collections;
using System;

public class RopeChain : MonoBehaviour {
	public Rope Rope
	{
        get;
        private set;
    }
	public HingeJoint2D joint;
	public Rigidbody2D rigidBody;
	public CircleCollider2D collider;

    public bool updateChainDirection;
    private float chainVelocityX;

    public event Action<float> OnChainVelocityDirChanged;


	void Awake() {
		Rope = transform.parent.gameObject.GetComponent<Rope>();
	}

	/// <summary>
	/// Without updateChainDirection the coroutine ends at once; with it, the loop runs for the
	/// object's lifetime.
	/// </summary>
	IEnumerator Start() {
        if (updateChainDirection)
        {
            while (true)
            {
                UpdateChainDirection();
                yield return new WaitForEndOfFrame();
            }
        }   
	}


	public void ConnectWithNext(RopeChain chain) {
		joint.connectedBody = chain.rigidBody;
	}

    void UpdateChainDirection() {
        float newVelocityX = rigidBody.velocity.x;
        // Reduced to -1, 0 or 1 so that only sign changes fire, but the event still gets the raw
        // velocity. For example, 0.3 followed by -0.1 fires with -0.1.
        newVelocityX = newVelocityX > 0 ? 1 : (newVelocityX < 0 ? -1 : 0);
        if (newVelocityX != chainVelocityX)
        {
            chainVelocityX = newVelocityX;
            if (OnChainVelocityDirChanged != null)
            {
                OnChainVelocityDirChanged(rigidBody.velocity.x);
            }
        }
    }
}
