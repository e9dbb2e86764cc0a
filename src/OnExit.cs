/*
 * Runs the effect when the viking leaves this 2D trigger; a missing effect is logged instead.
 */
using UnityEngine;

public class OnExit : Trigger 
{
	void OnTriggerExit2D (Collider2D col)
	{
		if (col.gameObject == SceneManager.viking) {
			if (effect == null) 
			{
				Debug.Log ("Have no effect on trigger: " + this.transform.Path ());
				return;
			}
			effect.Run ().Done ();
		}
	}
}
