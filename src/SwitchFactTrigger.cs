/*
 * Adds clearing: the fact turns false when that object leaves the trigger.
 */
using UnityEngine;

public class SwitchFactTrigger : FactTriggerByGameObject
{
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject == gameObjectToReact)
		{
			LevelManager.SetFact(fact, false);
		}
	}
}
