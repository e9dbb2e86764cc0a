/*
 * Lets this item be used only with the magnet fishing rod. Activation selects the rod, locks
 * controls and plays the rod activity. The finish action deselects, reselects a weapon, runs the
 * base item activation and unlocks controls. Without the rod, ActivateInternal and Predict both
 * return Dialog and nothing else happens.
 */
using UnityEngine;

public class TomatoSoup : ItemInitScript
{
    protected override ActivationResult ActivateInternal()
    {
        if (SceneManager.inventory.Contains(ItemName.MAGNET_FISHING_ROD))
        {
            SceneManager.inventory.SelectItem(ItemName.MAGNET_FISHING_ROD);
            SceneManager.vikingControl.LockControlsBy(this);

            StartCoroutine(
                ShowActivity(
                    null,
                    null,
                    ItemName.MAGNET_FISHING_ROD,
                    null,
                    finishAction: () =>
                    {
                        SceneManager.inventory.Deselect();
                        SceneManager.inventory.SelectAnyWeapon();
                        // The base activation is held back to the end of the activity, so it takes
                        // effect only after the rod animation completes.
                        base.ActivateInternal();
                        SceneManager.vikingControl.UnlockControls(this);
                    }));
            
            return ActivationResult.Successful;
        }

        return ActivationResult.Dialog;
    }

    public override ActivationResult Predict()
    {
        if (SceneManager.inventory.Contains(ItemName.MAGNET_FISHING_ROD))
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Dialog;
    }
}
