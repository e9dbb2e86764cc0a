/*
 * Walks the viking to the jump point, jumps, then walks on to the target point; offered only while
 * the rope is not heavy.
 */
using UnityEngine;

public class ActivatableActionOnBlockSystem : ActivatableAction {
	public Rope rope;
	public StayPoint jumpPoint;
	public StayPoint jumpTargetPoint;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		jumpPoint.WalkByAI(() => {
			SceneManager.viking.GetComponent<VikingJump>().Use(0);
			jumpTargetPoint.WalkByAI();
		});
	}

	public override bool IsActionEnabledForInteraction () {
		return !rope.isHeavy;
	}
}
