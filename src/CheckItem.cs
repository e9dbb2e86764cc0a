/*
 * A condition that passes when whether the inventory holds the item matches the have flag.
 */
using UnityEngine;
using System.Linq;

public class CheckItem : Condition {
	public ItemName item;
	public bool have;

	public override bool Satisfied () {
		return SceneManager.inventory.Contains (item) == have;
	}
}
