/*
 * Turns activating an NPC into a dialog that can start a fight. Activation runs the dialog named
 * by figthDialogName and reports success at once. A "fight" answer starts a battle only if the
 * inventory holds a weapon: the viking is turned toward the NPC and onBattleStarted is raised.
 */
using System;
using System.Linq;
using UnityEngine;

public abstract class ActivatableBattleNPC : ActivatableNPC
{
    protected string figthDialogName = string.Empty;

    public event Action onBattleStarted;

    protected sealed override ActivationResult ActivateInternal()
    {
        RunChoiceDialog();

        // Success is returned before the player answers; the fight choice arrives later through
        // the dialog callback.
        return ActivationResult.Successful;
    }

    private void RunChoiceDialog()
    {
        SceneManager.Dialogs.script.many(
            figthDialogName,
            result => { if (result == "fight") FightChoice(); }
            );
    }

    protected virtual void FightChoice()
    {
        var isVikingArmed = SceneManager.inventory.Contains(x => x.isWeapon);
        if (isVikingArmed)
        {
            SceneManager.viking.GetComponent<FacingFlipper>().FlipToTarget(this.gameObject);

            if (onBattleStarted != null)
            {
                onBattleStarted();
            }
        }
    }

    protected virtual void KillNPC()
    {
    }

    protected virtual void KillPlayer()
    {
    }
}
