/*
 * Shows a held item by swapping the mesh on the handle's direct child named ItemMesh, and clears
 * that mesh to remove the item.
 */
using UnityEngine;

public class ShowInHandViaMesh : ShowItemInHandStrategy
{
    public ShowInHandViaMesh ()
        : base()
    {
    }

    public override void MoveToHand (Item item, GameObject itemHandle)
    {
        itemHandle.transform.Find("ItemMesh").GetComponent<MeshFilter>().mesh = item.itemType.mesh;
    }

    public override void RemoveFromHand (Item item, GameObject itemHandle)
    {
        itemHandle.transform.Find("ItemMesh").GetComponent<MeshFilter>().mesh = null;
    }
}
