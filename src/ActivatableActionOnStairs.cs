/*
Walk by stairs interface
 */
public class ActivatableActionOnStairs : ActivatableAction {
	public StayPoint startStairsPoint;
	public StayPoint endStairsPoint;
	
	protected override void ExecuteAction () {
		if (IsActionEnabledForInteraction()) {
			base.ExecuteAction();
			// collidersToEnable are on only for the leg from the start point to the end point, and
			// WalkingOnStairs is true over that same leg.
			startStairsPoint.WalkByAI(() => {
				if (collidersToEnable != null) {
					collidersToEnable.ForEach(coll => {coll.enabled = true; });
				}
				LevelManager.SetFact(Fact.WalkingOnStairs, true);
				endStairsPoint.WalkByAI(() => {
					if (collidersToEnable != null) {
						collidersToEnable.ForEach(coll => {coll.enabled = false; });
					}
					if (collidersToDisable != null) {
						// Turns back on the colliders that the base call switched off.
						collidersToDisable.ForEach(coll => {coll.enabled = true; });
					}
					LevelManager.SetFact(Fact.WalkingOnStairs, false);
				}, true);
			}, true);
		}
	}

	public override bool IsActionEnabledForInteraction () {
		return true;
	}
}
