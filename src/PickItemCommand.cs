/*
 * A command that picks the item into the inventory and then continues.
 */
using UnityEngine;

public class PickItemCommand : CommandAction {
	public ItemName item;
	protected override void DoInternal (System.Action then) {
		SceneManager.inventory.Pick (item);
		then ();
	}
}
