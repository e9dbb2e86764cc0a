/*
 * Picks up a collection item, walking to takeItemPoint first if one is set. Offered only if the
 * game state marks this item type as collected and the inventory does not already hold it.
 */
using UnityEngine;
/*
Take item
*/
public class ActivatableActionPickCollectionItem : ActivatableAction {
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
		if (!Singleton<GameDataManager>.Instance.gameState.collectedItems[itemScript.itemTypeName]) {
			return false;
		}
		if (SceneManager.inventory.Contains(itemScript.itemTypeName)) {
			return false;
		}
		return true;
	}
}
