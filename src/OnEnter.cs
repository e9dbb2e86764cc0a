/*
 * Runs the effect when the viking enters this 2D trigger; a missing effect is logged with the
 * object's path instead.
 */
using UnityEngine;

public class OnEnter : Trigger 
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject == SceneManager.viking)
        {
			if (effect == null) 
			{
				Debug.Log ("Have no effect on trigger: " + this.transform.Path ());
				return;
			}
            effect.Run().Done();
        }
    }
}
