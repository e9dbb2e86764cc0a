/*
 * Puts the main valve into the engine puzzle and spends the valve item; offered only while the
 * inventory holds a valve.
 */
using UnityEngine;

public class ActionPlaceValve : ActivatableAction {
	public EnginePuzzleVar1 puzzle;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		puzzle.PlaceMainValve(true);
		SceneManager.inventory.Spend(ItemName.VALVE, true);
	}

	public override bool IsActionEnabledForInteraction () {
		if (SceneManager.inventory.Contains(ItemName.VALVE)) {
			return true;
		}
		return false;
	}
}
