/*
 * Hands out the captain's key once, after the player has learned where it is; every other
 * activation runs the globe dialog. The taken flag is saved and restored, and Predict makes the
 * same check without side effects.
 */
using System;
using UnityEngine;

public class ShipGlobus : ActivatableObject
{
    private bool isCaptainKeyTaken;

    private const string GLOBUS_DIALOG = "globusDialog";

    [System.Serializable]
    class State : ScriptState
    {
        public bool isCaptainKeyTaken;
    }

    protected override ActivationResult ActivateInternal()
    {
        if (isCaptainKeyTaken == false && LevelManager.ContainsFact(Fact.KnowWhereKey))
        {
            // The flag is set before the item is picked, so the key can't be granted twice, and
            // after a reload the saved flag keeps it that way.
            isCaptainKeyTaken = true;
            SceneManager.inventory.Pick(ItemName.CAPTAIN_KEY);
            LevelManager.SetFact(Fact.KeyFounded, true);
            QuestManager.CompleteQuestWithName(QuestName.FindKeyFromChest);
            return ActivationResult.Successful;
        }

        DialogManager.RunDialog(GLOBUS_DIALOG, null, null, null);
        return ActivationResult.Dialog;
    }

    public override ActivationResult Predict()
    {
        if (isCaptainKeyTaken == false && LevelManager.ContainsFact(Fact.KnowWhereKey))
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Dialog;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            isCaptainKeyTaken = state.isCaptainKeyTaken;
        }
    }

    public override ScriptState SaveToState()
    {
        return new State { isCaptainKeyTaken = this.isCaptainKeyTaken};
    }
}
