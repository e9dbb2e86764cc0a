/*
 * An action that has the AI walk the viking to a pickup point and then activates the item there.
 */
using UnityEngine;

public class ActivatableActionUnpickCollectionItem : ActivatableAction {

	public ItemInitScript itemScript;
	public StayPoint takeItemPoint;

	protected override void ExecuteAction () {
		base.ExecuteAction ();

		takeItemPoint.WalkByAI(() => {
			itemScript.Activate ();
		});
	}

	public override bool IsActionEnabledForInteraction ()
	{
		// Enabled only while no fact under the item's id is recorded.
		return LevelManager.ContainsFact(itemScript.id) == false;
	}
}
