/*
 * A command that walks the viking to the stairs start, marks it as walking on stairs, walks it to
 * the end and clears the mark before continuing.
 */
using UnityEngine;

public class StairsCommand : CommandAction {

	public StayPoint startStairsPoint;
	public StayPoint endStairsPoint;

	protected override void DoInternal (System.Action then) {
		var finalPoint = endStairsPoint;
		var startPoint = startStairsPoint;

		startPoint.WalkByAI(() => {
			// The fact covers only the walk between the two points.
			LevelManager.SetFact(Fact.WalkingOnStairs, true, global: false);
			finalPoint.WalkByAI(() => {
				LevelManager.SetFact(Fact.WalkingOnStairs, false, global: false);
				then();
			}, true);
		}, true);
	}
}
