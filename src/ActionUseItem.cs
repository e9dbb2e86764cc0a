/*
 * Uses the first inventory item whose name matches itemToUse; offered while the inventory contains
 * such an item.
 */
using System.Linq;
using UnityEngine;

public class ActionUseItem : ActivatableAction {
	public ItemName itemToUse;
	
	protected override void ExecuteAction () {
        base.ExecuteAction();
		SceneManager.inventory.UseItem(SceneManager.inventory.items.FirstOrDefault(x => x.Name == itemToUse));
	}

	public override bool IsActionEnabledForInteraction () {
		if (SceneManager.inventory.Contains(itemToUse)) {
			return true;
		}
		return false;
	}
}
