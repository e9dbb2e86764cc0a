/*
 * Walks to the jump point, jumps, then walks to the target point; always offered.
 */
using UnityEngine;
/*
Jump of a liana
*/
public class ActivatableActionOnLiana : ActivatableAction {
	public StayPoint jumpPoint;
	public StayPoint jumpTargetPoint;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		jumpPoint.WalkByAI(() => {
			SceneManager.viking.GetComponent<VikingJump>().Use(0f);
			jumpTargetPoint.WalkByAI();
		});
	}

	public override bool IsActionEnabledForInteraction () {
		return true;
	}
}
