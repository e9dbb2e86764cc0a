/*
 * Drives a level's dialogs through xUnit facts. Each fact builds the level with Level and starts a
 * dialog by key through SceneManager.Dialogs.script.many or DialogManager.RunDialog. It then
 * advances game time with Play.Seconds and the cloud animations with Play.Animate, and checks the
 * spoken line, the answer buttons and the callbacks. Two facts cover other work in the same scene:
 * quests kept across a checkpoint, and a thought cloud whose animator state callbacks are called
 * by hand.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests
{
    // A level scene as the host builds it, with the level's Dialog script.
    static void Level(Level level, Action place = null)
    {
        // Play.Start runs before the level is built, and the Dialog object is made inside the
        // level callback ahead of place.
        Play.Start();
        Play.Level(level, () => { Scenes.Make<Dialog>("Dialog"); place?.Invoke(); });
    }




    [Fact]
    public void ManyShowsTextAndAnswersAndTheChosenAnswerActsAndEnds()
    {
        Level(global::Level.Tar);
        string result = null; var ended = false;
        // The result callback gets the chosen answer's result and after runs once the dialog is
        // over; both are expected set once the closing cloud animation has played.
        SceneManager.Dialogs.script.many("redKnightFight", r => result = r, after: () => ended = true);
        Play.Seconds(0.5f);
        Play.Animate<CloudOpening>();
        Assert.Equal("The Red Knight blocks the way.", Play.Said());
        // Answers are sorted before comparing, so the check does not depend on the order of the
        // buttons.
        Assert.Equal(new[] { "Sigurd challenges him.", "Sigurd steps back." }, Play.Answers().Select(a => a.text.text).OrderBy(t => t));
        // The answer is chosen through its button's onClick, the same path a click takes.
        Play.Answers().First(a => a.text.text == "Sigurd challenges him.").button.onClick.Invoke();
        Play.Animate<CloudClosing>();
        Assert.Equal("fight", result);
        Assert.True(ended);
        Assert.False(DialogManager.NowInDialog());
    }

    [Fact]
    public void ADialogFromItsJsonClosesOnContinueAfterASecondOfGameTime()
    {
        Level(global::Level.Tar);
        var ended = false;
        DialogManager.RunDialog("nearRift", after: () => ended = true);
        Play.Seconds(0.5f);
        Play.Animate<CloudOpening>();
        Assert.Equal("Sigurd sees a rift too wide to jump.", Play.Said());
        // After OnContinue, 0.5 s is not enough for the dialog to end and 0.5 + 0.7 = 1.2 s is,
        // which brackets its one second of closing time.
        DialogManager.OnContinue();
        Play.Seconds(0.5f);
        Assert.False(ended);
        Play.Seconds(0.7f);
        Assert.True(ended);
    }

    [Fact]
    public void SkippingADialogThatClosesEndsIt()
    {
        Level(global::Level.Tar);
        var ended = false;
        DialogManager.RunDialog("nearRift", after: () => ended = true);
        Play.Seconds(0.5f);
        // The skip button is clicked by its path under dialogUI without Play.Animate being called,
        // and the dialog still ends within 1.2 s.
        Program.Command("click dialogUI/skipButton");
        Play.Seconds(1.2f);
        Assert.True(ended);
    }

    [Fact]
    public void AMissingDialogKeyIsReportedWithoutThrowing()
    {
        Level(global::Level.Tar);
        // A key with no dialog only logs an error; an exception from many would fail the fact.
        SceneManager.Dialogs.script.many("noSuchDialog");
        Assert.True(Play.Logged("Cannot load dialog: noSuchDialog"));
    }

    [Fact]
    public void ADialogRunWithoutAConditionCheckerHidesItsConditionalAnswers()
    {
        Level(global::Level.Mushrooms);
        // No condition checker is passed, so only the two answers without conditions are offered,
        // even with the strings in the inventory.
        SceneManager.inventory.Pick(ItemName.STRINGS);
        DialogManager.RunDialog("bardQuestRunning");
        Play.Seconds(0.5f);
        Play.Animate<CloudOpening>();
        Assert.Equal(new[] { "Sigurd leaves it for now.", "Sigurd threatens him." }, Play.Answers().Select(a => a.text.text).OrderBy(t => t));
    }

    [Fact]
    public void QuestsStartAdvanceAndComeBackAtACheckpoint()
    {
        Level(global::Level.Tar);
        // Tar starts with FindAxe active; adding FindEnemy after a checkpoint completes FindAxe,
        // and loading the checkpoint makes FindAxe the active quest again.
        Assert.Equal(QuestName.FindAxe, QuestManager.GetActiveQuest().QuestId);
        Singleton<LevelManager>.Instance.OnCheckPoint("test", true);
        QuestManager.AddQuest(QuestName.FindEnemy);
        Assert.True(QuestManager.GetQuestItemByName(QuestName.FindAxe).completed);
        Assert.Equal(QuestName.FindEnemy, QuestManager.GetActiveQuest().QuestId);
        Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading();
        Assert.Equal(QuestName.FindAxe, QuestManager.GetActiveQuest().QuestId);
    }

    [Fact]
    public void AThoughtShowsInItsCloudAndEndsWhenItsAnimationFinishes()
    {
        Level(global::Level.Tar);
        var thought = Resources.Load<GameObject>("Thoughts/Test");
        // The loaded Thoughts/Test object gets the Animator and Thought that are looked up on it
        // further down.
        thought.AddComponent<Animator>(); thought.AddComponent<Thought>();
        var thinker = SceneManager.viking.GetComponent<ThinkingViking>();
        // The thinker's cloud is the one Follow whose target is the viking's transform; Single
        // throws if there is not exactly one.
        var cloud = UnityEngine.Object.FindObjectsOfType<Follow>().Single(f => f.target == thinker.transform).GetComponent<Animator>();
        var done = false;
        thinker.Think("Thoughts/Test", then: () => done = true);
        Assert.True(ThinkingCharacter.somebodyThinkingNow);
        // The animations' part: the cloud reaches idle, the thought plays out, the cloud closes.
        cloud.GetBehaviour<PlayerThoughtIdle>().OnStateEnter(cloud, default, 0);
        // Once the cloud's idle state has been entered, exactly one Thought is active: the one
        // Think showed.
        var shown = UnityEngine.Object.FindObjectsOfType<Thought>().Single(t => t.gameObject.activeInHierarchy);
        shown.GetComponent<Animator>().GetBehaviour<ThoughtMainState>().OnStateExit(null, default, 0);
        cloud.GetBehaviour<PlayerThoughtOff>().OnStateExit(cloud, default, 0);
        Assert.True(done);
        Assert.False(ThinkingCharacter.somebodyThinkingNow);
    }
}
