/*
 * When checkGround is set and the viking's downward ground-check trigger enters this trigger, the
 * viking's SimpleRopeControl is told to release the rope; other colliders are ignored.
 */
using UnityEngine;

public class RopeCeiling : MonoBehaviour
{
    public bool checkGround;

    //***********************************************************

    void OnTriggerEnter2D(Collider2D other)
    {
        if (checkGround)
        {
            var trigger = other.gameObject.GetComponent<CollideCheckTrigger>();
            if (trigger != null && trigger == SceneManager.vikingGroundCheck.down)
            {
                SceneManager.viking.GetComponent<SimpleRopeControl>().Release();
            }
        }
    }

    //***********************************************************
}
