/*
 * A command that uses the first inventory item whose Name matches.
 */
using UnityEngine;
using System.Linq;

public class UseItem : CommandAction {
	public ItemName item;
	protected override void DoInternal (System.Action then) {
		// FirstOrDefault passes null when no item matches.
		SceneManager.inventory.UseItem (SceneManager.inventory.items.FirstOrDefault(x => x.Name == item));
		then();
	}
}
