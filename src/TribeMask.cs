/*
 * Runs the base item activation, then checks the inventory for leaves. If leaves are present, it
 * spends them together with this mask and gives a tribesmen costume.
 */
using System.Linq;
using UnityEngine;

public class TribeMask : ItemInitScript
{
    protected override ActivationResult ActivateInternal()
    {
        base.ActivateInternal();
        
        Item leafsInInventory = 
            SceneManager.inventory.items.FirstOrDefault(otherItem => otherItem.Name == ItemName.LEAFS);
        
        if (leafsInInventory != null)
        {
            SceneManager.inventory.Spend(leafsInInventory, false);
            SceneManager.inventory.Spend(item);
            SceneManager.inventory.Pick(new Item(ItemName.TRIBESMEN_COSTUME));
        }
        
        // Successful is returned whether or not leaves were found.
        return ActivationResult.Successful;
    }

    public override ActivationResult Predict()
    {
        // Predict only checks that this component is enabled and that its GameObject is itself
        // active.
        return (enabled && gameObject.activeSelf) 
            ? ActivationResult.Successful
            : ActivationResult.Failed;
    }
}
