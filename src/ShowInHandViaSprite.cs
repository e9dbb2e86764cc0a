/*
 * Shows a held item by setting the handle's SpriteRenderer to the item type's sprite, and clears
 * the sprite on removal.
 */
using UnityEngine;

public class ShowInHandViaSprite : ShowItemInHandStrategy
{
	#region implemented abstract members of ShowItemInHandStrategy

	public ShowInHandViaSprite()
		:base()
	{

	}

	public override void MoveToHand(Item item, GameObject itemHandle)
	{

		itemHandle.GetComponent<SpriteRenderer>().sprite = item.itemType.sprite;
	}

	public override void RemoveFromHand(Item item, GameObject itemHandle)
	{
		itemHandle.GetComponent<SpriteRenderer>().sprite = null;
	}

	#endregion
}
