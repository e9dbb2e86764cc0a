/*
 * Picks up an item, walking to takeItemPoint first if one is set. Offered until a fact keyed by
 * the item's id exists, and never without an item script.
 */
using UnityEngine;
/*
Take item like horn
*/
public class ActivatableActionOnItem : ActivatableAction {
	public ItemInitScript itemScript;
	public StayPoint takeItemPoint;

	protected override void ExecuteAction () {
		base.ExecuteAction();
		if (takeItemPoint != null) {
			takeItemPoint.WalkByAI(() => {
				itemScript.Activate();
			});
		} else {
			itemScript.Activate();
		}
	}

	public override bool IsActionEnabledForInteraction () {
		if (itemScript == null) {
			return false;
		}
		string id = itemScript.id;
		if (LevelManager.ContainsFact(id)) {
			return false;
		}
		return true;
	}
}
