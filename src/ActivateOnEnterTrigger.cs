/*
 * Sets the linked SwitchableOnEnter active when the viking's object enters this 2D trigger
 * collider.
 */
using UnityEngine;

public class ActivateOnEnterTrigger : MonoBehaviour
{
    public SwitchableOnEnter trigger;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject == SceneManager.viking)
        {
            trigger.isActive = true;
        }
    }
}
