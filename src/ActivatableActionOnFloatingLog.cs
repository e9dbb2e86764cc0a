/*
 * Jumps the viking off a floating log toward the target point's facing, at most once per 0.7
 * seconds; always offered.
 */
using UnityEngine;
/*
Jump off floating log
*/
public class ActivatableActionOnFloatingLog : ActivatableAction {
	public StayPoint jumpPoint;
	public StayPoint jumpTargetPoint;
	private const float HORIZONTAL_JUMP_FORCE = 200f;
	private const float USING_COOLDOWN = .7f;
	private Cooldown cooldown = new Cooldown(USING_COOLDOWN);

	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (cooldown.Ready()) {
			SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(jumpTargetPoint.facingRight);
			// The force is +200 when the target faces right and −200 otherwise; the base call
			// above still runs during cooldown.
			SceneManager.viking.GetComponent<VikingJump>().Use(jumpTargetPoint.facingRight? HORIZONTAL_JUMP_FORCE: -HORIZONTAL_JUMP_FORCE);
			cooldown.StartCooldown();
		}
	}

	public override bool IsActionEnabledForInteraction () {
		return true;
	}
}
