/*
 * Fires once per arming: isActive must be set, and the viking's entry both runs the effect and
 * clears it.
 */
using UnityEngine;

public class SwitchableOnEnter : Trigger
{
	public bool isActive ;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject == SceneManager.viking && isActive)
        {
			effect.Run().Done();
			isActive = false;
        }
    }
}
