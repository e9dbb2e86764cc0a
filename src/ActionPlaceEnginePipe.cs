/*
 * Places the engine pipe into whichever engine puzzle variant is assigned, then spends the pipe
 * from the inventory; offered only while the inventory holds a pipe.
 */
using UnityEngine;

public class ActionPlaceEnginePipe : ActivatableAction {
	public EnginePuzzleVar1 puzzleVar1;
	public EnginePuzzleVar2 puzzleVar2;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (puzzleVar1 != null) {
			puzzleVar1.PlacePipe(true);
		}
		if (puzzleVar2 != null) {
			puzzleVar2.PlacePipe(true);
		}
		SceneManager.inventory.Spend(ItemName.ENGINE_PIPE, true);
	}

	public override bool IsActionEnabledForInteraction () {
		if (SceneManager.inventory.Contains(ItemName.ENGINE_PIPE)) {
			return true;
		}
		return false;
	}
}
