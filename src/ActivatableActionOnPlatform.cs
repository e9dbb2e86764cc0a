/*
 * Walks the viking to the jump point, optionally jumps, and walks to the target point, where
 * collidersToEnable switch on and the smile plays. With either point unassigned only the base step
 * runs.
 */
using System;
using UnityEngine;

/*
Action on platform. After execution makes visible other actions
*/

public class ActivatableActionOnPlatform : ActivatableAction {
	public StayPoint jumpPoint;
	public StayPoint jumpTargetPoint;
	public SingleSigurdSmile smile;
	public bool jump = true;
	
	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (jumpPoint != null && jumpTargetPoint != null) {
			jumpPoint.WalkByAI(() => {
				if (jump) {
					SceneManager.viking.GetComponent<VikingJump>().Use(0);
				}
				jumpTargetPoint.WalkByAI(() => {
					if (collidersToEnable != null) {
						collidersToEnable.ForEach(coll => {coll.enabled = true; });
					}
					if (smile != null) {
						smile.Invoke();
					}
				});
			});
		}
	}

	public override bool IsActionEnabledForInteraction () {
		return true;
	}
}
