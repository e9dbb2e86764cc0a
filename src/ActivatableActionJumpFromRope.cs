/*
 * Jumps the viking off a rope: the action swings the rope controller toward the target point and
 * jumps off at a later amplitude peak. Optionally the rope ignores controls until the viking lands
 * or a checkpoint load begins.
 */
using UnityEngine;
/*
Auto-action jump off a rope controller
*/
public class ActivatableActionJumpFromRope : ActivatableAction {
	public SimpleRopeControl targetController;
	public Rope rope;
	public StayPoint jumpTargetPoint;
	private bool inProgress;
	public bool disableRopeDuringJump;
	private System.Action onDestroy = () => {};

	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (collidersToEnable != null) {
			collidersToEnable.ForEach(coll => {coll.enabled = true; });
		}
		float jumpDir = (jumpTargetPoint.transform.position - targetController.transform.position).x;
		// Reduces the x offset to a sign: target at x 5 and controller at x 2 give 3, so jumpDir
		// is 1.
		jumpDir = jumpDir > 0? 1 : (jumpDir < 0 ? -1 : 0);
		// Declared before assignment so the handler can unsubscribe itself.
		System.Action<float> jumpAction = null;
		jumpAction = (float newDirection) => {
			inProgress = true;
			// The jump fires at the first peak that reports a direction other than jumpDir;
			// inProgress blocks new taps from the first peak until then.
			if (newDirection != jumpDir) {
				targetController.JumpOff(jumpDir, true);
				inProgress = false;
				if (disableRopeDuringJump) {
					DisableRopeUntilFinishedJump();
				}
				targetController.onRopeMaxAmplitude -= jumpAction;
			}
		};
		targetController.onRopeMaxAmplitude += jumpAction;
		targetController.Swing(jumpDir);
	}
    
	private void DisableRopeUntilFinishedJump () {
		bool jumpingOff = true;
		
		rope.disableForControls = true;

		System.Action<bool> onVikingDownCollided = null;
		System.Action onLoad = null;

		System.Action finishJumpingOff = () => {
			// The flag makes the cleanup run once even if landing and a checkpoint load both fire.
			if (jumpingOff) {
				jumpingOff = false;
				rope.disableForControls = false;
				SceneManager.vikingGroundCheck.down.OnCollidedChanged -= onVikingDownCollided;
				Singleton<LevelManager>.Instance.OnCheckPointStartLoad -= onLoad;
			}
		};
		onVikingDownCollided = (bool collided) => {
			if (collided) {
				finishJumpingOff();
			}
		};
		onLoad = finishJumpingOff;
		Singleton<LevelManager>.Instance.OnCheckPointStartLoad += onLoad;
		onDestroy += () => {
			Singleton<LevelManager>.Instance.OnCheckPointStartLoad -= onLoad;
		};

		SceneManager.vikingGroundCheck.down.OnCollidedChanged += onVikingDownCollided;
	}

	protected void OnDestroy () {
		onDestroy();
	}

	public override bool IsActionEnabledForInteraction () {
		return rope.onRopeController == targetController && targetController.CanMakeNewSwing && !inProgress;
	}
}
