/*
 * Sends the viking by AI to a rope's jump position and, once he finishes climbing that rope, walks
 * him to the destination. inAction blocks repeats from the tap until the rope is released or the
 * viking dies.
 */
using UnityEngine;
/*
Climbing rope action
*/
public class ActivatableActionOnRope : ActivatableAction {
	public RopeParent rope;
	public GameObject jumpPosition;
	public StayPoint destinationPosition;
	private AIController ai;
	private Character character;
	private bool inAction;

	void Start () {
		RopeControl viking = SceneManager.viking.GetComponent<RopeControl>();
		SceneManager.vikingDeath.OnDeath += DeathAction;
		if (viking != null) {
			viking.OnClimbEnd += WalkToDestinationPoint;
			viking.onRopeReleased += FinishAction;
		}
	}

	protected override void ExecuteAction () {
		// Also requires the icon sprite to be showing, so a hidden action does nothing.
		if (IsActionEnabledForInteraction() && GetComponent<SpriteRenderer>().enabled) {
			base.ExecuteAction();
			inAction = true;
			AIController ai = SceneManager.viking.GetComponent<AIController>();
			if (ai != null) {
				ai.AutoMoveTo(jumpPosition);
			}
		}
	}

	private void WalkToDestinationPoint (RopeParent ropeParent) {
		// The climb-end event carries the rope, and only this action's rope starts the walk.
		if (rope == ropeParent) {
			destinationPosition.WalkByAI();
		}
	}

	private void DeathAction (StoryEventName deathCause) {
		FinishAction();
	}

	private void FinishAction () {
		inAction = false;
	}

	public override bool IsActionEnabledForInteraction () {
        return !SceneManager.ropeControl.onRope && !inAction;
	}

	void OnDisable () {
		SceneManager.vikingDeath.OnDeath -= DeathAction;
	}
}
