/*
 * Runs a captain variant with two tasks: the health-pack-for-pipe trade and the net-gun quest
 * reward. Activation checks them in priority order: the trade first when the pack is held, then
 * the net dialog while QuestNetGun_3 is set and QuestNetGunDone is not, then the start dialog
 * until the trade is done. Predict follows the same order. Only the trade flag is saved; the net
 * quest's progress lives in level facts.
 */
using UnityEngine;
using System;

public class OldCaptainVar3 : OldCaptain
{
    const string START_DIALOG = "capStart";
    const string MEDKIT_DIALOG = "capMedkit";
    const string NET_DIALOG = "capNet";

    [Serializable]
    class State : ScriptState
    {
        public bool haveHealthPack;
    }
    bool haveHealthPack;

    protected override ActivationResult ActivateInternal()
    {
        if (!haveHealthPack && SceneManager.inventory.Contains(ItemName.HEALTH_PACK))
        {
            DialogManager.RunDialog(MEDKIT_DIALOG, null, null,
                () =>
                {
                    SceneManager.inventory.Spend(ItemName.HEALTH_PACK, true);
                    SceneManager.inventory.Pick(ItemName.ENGINE_PIPE);
                    SceneManager.vikingControl.SmileAfterDialog();
                    haveHealthPack = true;
                    LevelManager.SetFact(Fact.PipeFounded, true);
                });
            return ActivationResult.Successful;
        }
        else if (LevelManager.ContainsFact(Fact.QuestNetGun_3) && !LevelManager.ContainsFact(Fact.QuestNetGunDone))
        {
            // The done fact is set before the dialog, so a repeat activation while it runs skips
            // this branch; the captain key is handed over only when the dialog ends.
            LevelManager.SetFact(Fact.QuestNetGunDone, true);
            DialogManager.RunDialog(NET_DIALOG, null, null,
                () =>
                {
                    LevelManager.SetFact(Fact.QuestNetGunDone, true);
                    SceneManager.inventory.Pick(ItemName.CAPTAIN_KEY);
                });
            return ActivationResult.Dialog;
        }
        else if (!haveHealthPack)
        {
            DialogManager.RunDialog(START_DIALOG);
            return ActivationResult.Dialog;
        }
        // Once the trade is done, activation fails unless the net quest branch applies.
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (!haveHealthPack && SceneManager.inventory.Contains(ItemName.HEALTH_PACK))
            return ActivationResult.Successful;
        else if (LevelManager.ContainsFact(Fact.QuestNetGun_3) && !LevelManager.ContainsFact(Fact.QuestNetGunDone))
            return ActivationResult.Dialog;
        else if (!haveHealthPack)
            return ActivationResult.Dialog;
        return ActivationResult.Failed;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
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
