/*
 * Follower that eases x toward target, halving the gap every smooth seconds, clamped between the
 * optional borders.
 */
using UnityEngine;

public class FollowByX : FollowApproximately {
	protected override Vector3 nextPosition(float deltaTime) {
		var mult = 1 - 1 / Mathf.Pow(2, deltaTime / smooth);
		return this.transform.position.change(x: Mathf.Clamp(Mathf.Lerp(this.transform.position.x, target.position.x, mult), minX(), maxX()));
	}
}
