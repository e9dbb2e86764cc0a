/*
 * A command that flips the viking to face the target object, then continues immediately.
 */
using UnityEngine;

public class FaceToTarget : CommandAction {

	public GameObject target;

	protected override void DoInternal (System.Action then) {
		var facingFlipper = SceneManager.viking.GetComponent<FacingFlipper>();
		facingFlipper.FlipToTarget(target);
		if (then != null) {
			then();
		}
	}
}
