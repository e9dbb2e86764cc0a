/*
 * A command that asks the inventory to use the item by name, then continues.
 */
using UnityEngine;

public class UseItemAction : CommandAction {
	public ItemName item;
	protected override void DoInternal (System.Action then) {
		SceneManager.inventory.UseItem (item);
		then ();
	}
}
