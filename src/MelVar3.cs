/*
 * Drives a level character that reacts to level facts and to player activation with dialogs,
 * walking and busy or wounded states. RespondToFact maps each incoming fact to an action,
 * ActivateInternal picks a dialog by a fixed priority of level facts, and Predict reports the
 * expected result without showing anything. The prepare-battle dialog sets the PrepareBattleDialog
 * fact when it ends, which moves later activations from the intro dialog to the idle dialog. The
 * inherited busy and wounded flags are copied into the serializable State on save, while the
 * ask-for-help flag lives only in State.
 */
using UnityEngine;
using System;

public class MelVar3 : MelLevel5
{
    public WayPoint wayToWheel;

    const string INTRO_DIALOG = "melIntro";
    const string IDLE_DIALOG = "melIdle";
    const string QUEST_DIALOG = "melQuest";
    const string PREPARE_BATTLE_DIALOG = "melBattlePrep";
    const string HELP_DIALOG = "melJabbHelp";
    const string NET_DIALOG = "melNetQuest";

    [Serializable]
    class State : ScriptState
    {
        /// <summary>
        /// Filled from the inherited busy flag on save and copied back on load.
        /// </summary>
        public bool isBusy;
        public bool isWound;
        /// <summary>
        /// Set the first time the help dialog opens and saved with the rest of State, so that
        /// dialog is given at most once per save.
        /// </summary>
        public bool isAskForHelp;
    }
    State state = new State();


    public override ScriptState SaveToState()
    {
        // isAskForHelp needs no copy here because ShowHelpDialog writes it straight into the
        // returned object.
        state.isWound = isWound;
        state.isBusy = isBusy;
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        // A state of another type keeps the current state object, so later reads of
        // state.isAskForHelp stay valid.
        State loaded = scriptState as State;
        if (loaded != null)
        {
            state = loaded;
            isBusy = state.isBusy;
            isWound = state.isWound;
        }
    }

    public override void Start()
    {
        base.Start();
        walker.StartWalk(false);
        Run();
    }

    protected override void RespondToFact(Fact fact)
    {
        switch (fact)
        {
            case Fact.BattleStarted:
                SetBusy(true);
                break;
            case Fact.JabberwockyCatched:
                ShowPrepareBattleDialog();
                break;
            case Fact.ThirdShipAttack:
                Run();
                break;
            case Fact.WarlockAttacked:
                Wound();
                break;
            case Fact.ZoyaSaved:
                Kill();
                break;
            default:
                break;
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        // All four ship systems must be reported ready; if any one is missing, control falls
        // through to the lower-priority dialogs below.
        bool isAllEngine = LevelManager.ContainsFact(Fact.EngineStarted) && LevelManager.ContainsFact(Fact.ShieldIsPowered) && LevelManager.ContainsFact(Fact.LeftCannonReady) && LevelManager.ContainsFact(Fact.RightCannonReady);

        if (isAllEngine)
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

        SceneManager.Dialogs.script.many(INTRO_DIALOG);
        return ActivationResult.PartialSuccess;
    }

    public override ActivationResult Predict()
    {
        // Reports ActivateInternal's outcome without running a dialog: Failed while busy,
        // Successful once all four systems are ready, otherwise PartialSuccess.
        if (isBusy)
            return ActivationResult.Failed;
        else
        {
            bool isAllEngine = LevelManager.ContainsFact(Fact.EngineStarted) && LevelManager.ContainsFact(Fact.ShieldIsPowered) && LevelManager.ContainsFact(Fact.LeftCannonReady) && LevelManager.ContainsFact(Fact.RightCannonReady);
            return isAllEngine ? ActivationResult.Successful : ActivationResult.PartialSuccess;
        }
    }

    public void ShowPrepareBattleDialog()
    {
        // Walking stops and the character idles while the dialog runs; the end callback restarts
        // the walk from wayToWheel.
        walker.StopWalk();
        Idle();
        cameraOffer.valueSetter.Active = true;

        DialogManager.RunDialog(PREPARE_BATTLE_DIALOG, null, null, 
            () =>
            {
                // Setting this fact switches later activations from the gears or intro dialogs to
                // the idle dialog.
                LevelManager.SetFact(Fact.PrepareBattleDialog, true);
                cameraOffer.valueSetter.Active = false;
                walker.startWayPont = wayToWheel;
                walker.StartWalk(false);
                Run();
            });
    }

    public void ShowHelpDialog()
    {
        // The saved flag makes the help dialog and its quest a one-time event.
        if (state.isAskForHelp)
            return;
        else
        {
            state.isAskForHelp = true;
        }
        cameraOffer.valueSetter.Active = true;

        DialogManager.RunDialog(HELP_DIALOG, null, null,
            () =>
            {
                cameraOffer.valueSetter.Active = false;
                QuestManager.AddQuest(QuestName.GetRidOfJabberwockyBardAngry);
            });
    }

    public void ShowNetQestDialog()
    {
        // Shown only while the first net-gun step is done, the second is not, and the viking
        // stands on the ground; QuestNetGun_2 is set before the dialog runs, so the dialog never
        // shows twice.
        if (LevelManager.ContainsFact(Fact.QuestNetGun_1) && !LevelManager.ContainsFact(Fact.QuestNetGun_2) && SceneManager.viking.GetComponent<VikingMovingMode>().MovingMode() == CharacterMovingMode.Ground)
        {
            cameraOffer.valueSetter.Active = true;
            LevelManager.SetFact(Fact.QuestNetGun_2, true);
            DialogManager.RunDialog(NET_DIALOG, null, null,
                () =>
                {
                    cameraOffer.valueSetter.Active = false;
                });
        }
    }
}
