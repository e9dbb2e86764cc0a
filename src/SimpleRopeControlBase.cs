/*
 * Base for a body that rides a Rope. Realign snaps it to the nearest chain: when the chain
 * changes, it reparents the body and nudges that chain with a torque impulse. It then zeroes local
 * Y so the body sits on the chain's axis. Climb realigns first, then sets velocity along the
 * current chain's right axis. Both read rope, which this class never sets.
 */
using UnityEngine;


public abstract class SimpleRopeControlBase : DieWithGloryScript {
    [HideInInspector]
    public RopeChain currentChain;
    protected Rope rope;
    protected Rigidbody2D rigidBody;
    protected const float CLIMB_SPEED = 110f;
    protected const float TORQUE_FORCE = 2f;

    public override void Awake()
    {
        base.Awake();
        rigidBody = GetComponent<Rigidbody2D>();
    }

    public void Realign() {
        var nearestChain = rope.GetNearestChain(transform.position);
        if (nearestChain != currentChain)
        {
            currentChain = nearestChain;
            if (currentChain == null)
            {
                Debug.LogFormat("currentChain = nearestChain = null");
            }
            this.Join(currentChain);
        }
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
    }

    protected void Join(RopeChain chain) {
        transform.SetParent(chain.transform);
        // Every chain change adds a torque impulse of 2 to the newly joined chain.
        chain.rigidBody.AddTorque(TORQUE_FORCE, ForceMode2D.Impulse);
    }

    public void Climb(int direction) {
        // Speed scales with frame time: direction 1 gives about 1.83 at 60 fps and about 3.67 at
        // 30 fps.
        var speed = direction * CLIMB_SPEED * Time.deltaTime;
        Realign();
        var velocity = currentChain.transform.right * speed;
        rigidBody.velocity = velocity;
    }

    public virtual void Release() { }
}
