/*
 * Adds a trigger requirement to the rope handler: actions show only while the rope controller's
 * object is inside this trigger, and focus follows the same flag.
 */
using UnityEngine;

public class ActivatableActionsHandlerByRopeWithTrigger : ActivatableActionsHandlerByRope
{
	bool playerDetected;

	protected override bool IsVisible()
	{
		return base.IsVisible () && playerDetected;
	}

	protected override bool Focused()
	{
		return playerDetected;
	}

	void OnTriggerEnter2D (Collider2D coll) {
		// Only the rope controller's own GameObject toggles detection; other colliders are
		// ignored.
		if(coll.gameObject == ropeController.gameObject){
			playerDetected = true;
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if(coll.gameObject == ropeController.gameObject){
			playerDetected = false;
		}
	}
}
