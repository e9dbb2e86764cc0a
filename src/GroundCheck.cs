/*
 * Finds three child triggers named down, forward and backward, and registers itself in
 * SceneManager.vikingGroundCheck. A missing child makes Awake throw on the null Find result.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public CollideCheckTrigger down;

    public CollideCheckTrigger forward;

    public CollideCheckTrigger backward;

    private void Awake()
    {
        this.down = base.transform.Find("down").GetComponent<CollideCheckTrigger>();
        this.forward = base.transform.Find("forward").GetComponent<CollideCheckTrigger>();
        this.backward = base.transform.Find("backward").GetComponent<CollideCheckTrigger>();
        SceneManager.vikingGroundCheck = this;
    }
}
