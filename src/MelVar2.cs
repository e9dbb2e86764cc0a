/*
 * Defines another variant of the character: it starts walking at once, stops its route for the
 * battle briefing when the JabberwockySleep fact arrives, and then walks toward the wheel. It also
 * offers a one-time help dialog that adds a quest, and a bard quest dialog that depends on facts
 * and on the player being on the ground. Activation and Predict use the same order of checks as
 * the first variant. One State instance is kept: isAskForHelp is written into it directly, while
 * the busy and wound flags are copied in at save time.
 */
using UnityEngine;

public class MelVar2 : MelLevel5
{
    private const string INTRO_DIALOG = "melIntro";
    private const string IDLE_DIALOG = "melIdle";
    private const string QUEST_DIALOG = "melQuest";
    private const string PREPARE_BATTLE_DIALOG = "melBattlePrep";
    private const string HELP_DIALOG = "melJabbHelp";
    private const string BARD_QUEST_DIALOG = "melBardQuest";
    public WayPoint wayToWheel;

    [System.Serializable]
    class State : ScriptState
    {
        public bool isBusy;
        public bool isWound;
        public bool isAskForHelp;
    }

    /// <summary>
    /// Keeps isAskForHelp between saves; SaveToState refreshes the other two fields before
    /// returning this instance.
    /// </summary>
    State state = new State();

    public override ScriptState SaveToState()
    {
        state.isWound = isWound;
        state.isBusy = isBusy;
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        // A state of another type keeps the current state object, so ShowHelpDialog's reads of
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

            case Fact.JabberwockySleep:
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
        }
    }

    protected override ActivationResult ActivateInternal()
    {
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
        walker.StopWalk();
        Idle();
        cameraOffer.valueSetter.Active = true;
        // The old offset is captured before it is overridden so the completion callback can
        // restore it; the callback finds CameraFollow again rather than keeping a reference.
        Vector2 oldOffset = FindObjectOfType<CameraFollow>().viewportOffset;
        FindObjectOfType<CameraFollow>().viewportOffset = new Vector2(0, 0.17f);
        DialogManager.RunDialog(
            PREPARE_BATTLE_DIALOG,
            null,
            null,
            () =>
            {
                LevelManager.SetFact(Fact.PrepareBattleDialog);
                cameraOffer.valueSetter.Active = false;
                FindObjectOfType<CameraFollow>().viewportOffset = oldOffset;
                // After the briefing, the walker restarts from wayToWheel; StopWalk halted the
                // previous route before the dialog.
                walker.startWayPont = wayToWheel;
                walker.StartWalk(false);
                Run();
            });
    }

    public void ShowHelpDialog()
    {
        // The flag lives in the saved state, so the help dialog plays at most once even across
        // reloads.
        if (state.isAskForHelp)
            return;
        state.isAskForHelp = true;
        cameraOffer.valueSetter.Active = true;
        DialogManager.RunDialog(
            HELP_DIALOG,
            null,
            null,
            () =>
            {
                cameraOffer.valueSetter.Active = false;
                QuestManager.AddQuest(QuestName.GetRidOfJabberwockyBardFriendly);
            });
    }

    public void ShowBardQestDialog()
    {
        // Runs only if QuestBardNightmare is not yet set, QuestAskMelAboutBard is set and the
        // player is on the ground. QuestBardNightmare is set before the dialog starts, so a second
        // call cannot start the dialog again while it is still playing.
        if (!LevelManager.ContainsFact(Fact.QuestBardNightmare) && LevelManager.ContainsFact(Fact.QuestAskMelAboutBard))
            if (SceneManager.viking.GetComponent<VikingMovingMode>().MovingMode() == CharacterMovingMode.Ground)
            {
                cameraOffer.valueSetter.Active = true;
                LevelManager.SetFact(Fact.QuestBardNightmare);
                DialogManager.RunDialog(
                    BARD_QUEST_DIALOG,
                    null,
                    null,
                    () =>
                    {
                        cameraOffer.valueSetter.Active = false;
                        QuestManager.CompleteQuestWithName(QuestName.WakeUpBard);
                        QuestManager.AddQuest(QuestName.CookPorridgeForBard);
                    });
            }
    }
}
