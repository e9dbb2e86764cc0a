/*
 * Fires onTriggerEnter when the viking enters this trigger, at most once per stay: isUsed blocks
 * repeated enters until the viking exits, which re-arms the trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerEnterTrigger : MonoBehaviour
{
    public UnityEvent onTriggerEnter;

    private bool isUsed = false;

    //***********************************************************

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject == SceneManager.viking && !isUsed)
        {
            // A UnityEvent with no listeners still invokes harmlessly; the null check covers a
            // field that was never assigned.
            if (onTriggerEnter != null)
            {
                onTriggerEnter.Invoke();
            }

            isUsed = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject == SceneManager.viking) {
            isUsed = false;
        }
    }
}
