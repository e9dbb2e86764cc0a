/*
 * Holds one bridge link's physics parts and resizes its box collider to a segment length chosen by
 * Bridge.
 */
using UnityEngine;

public class BridgeChain : MonoBehaviour
{
    public HingeJoint2D joint;
    public Rigidbody2D rigidBody;
    public BoxCollider2D collider;
    private const float SIZE_Y = 0.1f;

    public Bridge Bridge { get; private set; }

    void Awake()
    {
        // Requires a parent object; the parent's Bridge component is cached, and this is null if
        // the parent has none.
        Bridge = transform.parent.gameObject.GetComponent<Bridge>();    
    }

    public void ConnectWithNext(BridgeChain chain)
    {
        joint.connectedBody = chain.rigidBody;
    }

    public void SeSize(float size)
    {
        if (collider != null)
        {
            // Only the width follows the segment length; the height stays at SIZE_Y.
            collider.size = new Vector2(size, SIZE_Y);
        }   
    }
}
