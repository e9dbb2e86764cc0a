/*
 * Defines how an item is shown in, and removed from, a hand handle.
 */
using UnityEngine;

public abstract class ShowItemInHandStrategy
{
	public abstract void MoveToHand(Item item, GameObject itemHandle);
	public abstract void RemoveFromHand(Item item, GameObject itemHandle);
}
