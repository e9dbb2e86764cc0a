/*
 * A command that moves the viking to the target and continues on arrival, either through the
 * target's StayPoint or through the AI's auto-move.
 */
using UnityEngine;

public class MoveToPoint : CommandAction {

	public GameObject target;
	public bool withFacing;

	protected override void DoInternal (System.Action then) {
		if (withFacing) {
			
			// This path requires a StayPoint component on the target.
			target.GetComponent<StayPoint>().WalkByAI(then);

		} else {
			
			SceneManager.viking.GetComponent<AIController>().AutoMoveTo(target, then);
		}
	}
}
