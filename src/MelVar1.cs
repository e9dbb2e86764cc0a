/*
 * Defines one variant of the character: it reacts to level facts by running to the ship, becoming
 * busy, being wounded or being killed, and it picks its dialog from quest progress. Activation
 * takes the first matching case: all four ship systems ready gives the mast quest, then the idle
 * line once the battle briefing is done, then the gears dialog, and otherwise the intro. Predict
 * mirrors the first test but returns Failed while busy.
 */
using UnityEngine;

public class MelVar1 : MelLevel5
{
    private const string INTRO_DIALOG = "melIntro";
    private const string IDLE_DIALOG = "melIdle";
    private const string QUEST_DIALOG = "melQuest";
    private const string PREPARE_BATTLE_DIALOG = "melBattlePrep";

    [System.Serializable]
    class State : ScriptState
    {
        public bool isBusy;
        public bool isWound;
    }

    public override ScriptState SaveToState()
    {
        return new State
        {
            isWound = isWound,
            isBusy = isBusy
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            isBusy = state.isBusy;
            isWound = state.isWound;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    protected override void RespondToFact(Fact fact)
    {
        switch (fact)
        {
            case Fact.BattleStarted:
                SetBusy(true);
                break;
            case Fact.CaptainSendToSleep:
                // Moves to the walker's start waypoint before walking, so the route starts from
                // its first point wherever the character stood.
                transform.position = walker.startWayPont.transform.position;
                Run();
                walker.StartWalk(false);
                break;
            case Fact.ThirdShipAttack:
                Run();
                break;
            case Fact.VampireAttack:
                Wound();
                break;
            case Fact.ZoyaSaved:
                Kill();
                break;
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        // All four facts must be present; for example, a started engine with an unpowered shield
        // falls through to the later branches.
        if (LevelManager.ContainsFact(Fact.EngineStarted) && LevelManager.ContainsFact(Fact.ShieldIsPowered)
            && LevelManager.ContainsFact(Fact.LeftCannonReady) && LevelManager.ContainsFact(Fact.RightCannonReady)
            )
        {
            SceneManager.Dialogs.script.many(QUEST_DIALOG);
            LevelManager.SetFact(Fact.QuestMast, true);
            return ActivationResult.Successful;
        }
        else if (LevelManager.ContainsFact(Fact.PrepareBattleDialog))
        {
            SceneManager.Dialogs.script.many(IDLE_DIALOG);
            return ActivationResult.PartialSuccess;
        }
        else if (LevelManager.ContainsFact(Fact.QuestGears))
        {
            SceneManager.Dialogs.script.many(CANNON_GEARS_DIALOG);
            return ActivationResult.PartialSuccess;
        }
        else
        {
            SceneManager.Dialogs.script.many(INTRO_DIALOG);
            return ActivationResult.PartialSuccess;
        }
    }

    public override ActivationResult Predict()
    {
        // Returns Failed only when busy; otherwise the result is at least PartialSuccess, because
        // ActivateInternal always has a dialog to show.
        if (isBusy)
            return ActivationResult.Failed;
        else if (LevelManager.ContainsFact(Fact.EngineStarted)
            && LevelManager.ContainsFact(Fact.ShieldIsPowered)
            && LevelManager.ContainsFact(Fact.LeftCannonReady)
            && LevelManager.ContainsFact(Fact.RightCannonReady)
            )
            return ActivationResult.Successful;
        else
            return ActivationResult.PartialSuccess;
    }

    public void ShowPrepareBattleDialog()
    {
        Idle();


        cameraOffer.valueSetter.Active = true;
        // PrepareBattleDialog is set only in the completion callback, so activation keeps choosing
        // the earlier dialogs until the briefing ends.
        DialogManager.RunDialog(
            PREPARE_BATTLE_DIALOG,
            null,
            null,
            () =>
            {
                LevelManager.SetFact(Fact.PrepareBattleDialog);
                cameraOffer.valueSetter.Active = false;
                Run();
            });
    }

    [ContextMenu("RunToShip")]
    public void RunToShip()
    {
        transform.position = walker.startWayPont.transform.position;
        Run();
        walker.StartWalk(false);
    }
}
