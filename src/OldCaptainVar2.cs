/*
 * Runs a captain variant who trades the engine pipe for a health pack. Until the trade is done,
 * activation shows the start dialog, or the medkit dialog when a health pack is in the inventory.
 * The swap, the smile and the PipeFounded fact happen only when that dialog ends. After the trade,
 * every activation fails, and the saved haveHealthPack flag keeps it that way across loads.
 */
using UnityEngine;
using System;

public class OldCaptainVar2 : OldCaptain
{
    bool haveHealthPack;

    const string START_DIALOG = "capStart";
    const string MEDKIT_DIALOG = "capMedkit";

    [Serializable]
    class State : ScriptState
    {
        public bool haveHealthPack;
    }

    protected override ActivationResult ActivateInternal()
    {
        if (!haveHealthPack)
        {
            if (SceneManager.inventory.Contains(ItemName.HEALTH_PACK))
            {
                DialogManager.RunDialog(MEDKIT_DIALOG, null, null,
                    () =>
                    {
                        SceneManager.inventory.Spend(ItemName.HEALTH_PACK, true);
                        SceneManager.inventory.Pick(ItemName.ENGINE_PIPE);
                        SceneManager.vikingControl.SmileAfterDialog();
                        // Set in the end callback, so while the medkit dialog runs Predict still
                        // reports Successful.
                        haveHealthPack = true;
                        LevelManager.SetFact(Fact.PipeFounded, true);
                    });
                return ActivationResult.Successful;
            }
            else
            {
                DialogManager.RunDialog(START_DIALOG);
                return ActivationResult.Dialog;
            }
        }
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (!haveHealthPack)
        {
            if (SceneManager.inventory.Contains(ItemName.HEALTH_PACK))
                return ActivationResult.Successful;
            else
                return ActivationResult.Dialog;
        }
        return ActivationResult.Failed;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        // A state of another type leaves the flag as it is.
        State state = scriptState as State;
        if (state != null)
        {
            haveHealthPack = state.haveHealthPack;
        }
    }

    public override ScriptState SaveToState()
    {
        return new State() { haveHealthPack = haveHealthPack };
    }
}
