/*
 * Activating the barrel swaps one empty mug in the inventory for a full mug; without an empty mug
 * it fails and changes nothing.
 */
using UnityEngine;

public class AleBarrel : ActivatableObject
{
    protected override ActivationResult ActivateInternal()
    {
        if (SceneManager.inventory.Contains(ItemName.EMPTY_MUG))
        {
            SceneManager.inventory.Spend(ItemName.EMPTY_MUG);
            SceneManager.inventory.Pick(ItemName.FULL_MUG);

            return ActivationResult.Successful;
        }
        
        return ActivationResult.Failed;
    }
}
