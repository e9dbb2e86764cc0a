/*
 * Combines a fishing rod with a magnet already in the inventory into a magnet fishing rod when the
 * rod is activated.
 */
using System.Linq;
using UnityEngine;

public class FishingRodItem : ItemInitScript {
	protected override ActivationResult ActivateInternal ()
	{
		base.ActivateInternal ();
		Item magnetItem = SceneManager.inventory.items.FirstOrDefault (otherItem => otherItem.Name == ItemName.MAGNET);
		if (magnetItem != null) {
			SceneManager.inventory.Spend (magnetItem, false);
			SceneManager.inventory.Spend (item);
			SceneManager.inventory.Pick (new Item (ItemName.MAGNET_FISHING_ROD), true);
		}
		// Reports Successful whether or not a magnet was found.
		return ActivationResult.Successful;
	}
}
