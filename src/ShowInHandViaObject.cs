/*
 * Shows a held item as a pooled object placed at the handle's origin, and returns that object to
 * the pool on removal.
 */
using UnityEngine;

public class ShowInHandViaObject : ShowItemInHandStrategy
{
	#region implemented abstract members of ShowItemInHandStrategy

	public ShowInHandViaObject()
		:base()
	{

	}

	public override void MoveToHand(Item item, GameObject itemHandle)
	{
		CreateItemInHand(item, itemHandle);
	}

	public override void RemoveFromHand(Item item, GameObject itemHandle)
	{
		PoolManager.ReturnGameObject(item.itemInHand);
	}

	#endregion

	private void CreateItemInHand(Item item, GameObject itemHandle)
	{
		item.itemInHand = PoolManager.GetGameObject(item.itemType.PrefabPath);
	    item.itemInHand.name = item.itemType.fileName;
        // Passing false keeps the pooled object's local transform, and its position is then zeroed
        // so it sits on the handle.
        item.itemInHand.transform.SetParent(itemHandle.transform, false);
		item.itemInHand.transform.localPosition = Vector3.zero;
	}
}
