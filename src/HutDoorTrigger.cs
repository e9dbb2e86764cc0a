/*
 * While the viking stays inside this trigger, the linked door is asked to open on every physics
 * step; HutDoor ignores the request while the door is locked or already open.
 */
using UnityEngine;

public class HutDoorTrigger : MonoBehaviour
{
    public HutDoor door;


    //***********************************************************

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject == SceneManager.viking)
        {
            door.SetOpen(true);
        }
    }

    //***********************************************************
}
