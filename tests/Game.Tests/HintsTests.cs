/*
 * Drives the game's dialogs in a built level scene and checks three things: what characters say,
 * which answers appear, and what state the choices leave behind. Each test builds its level
 * through Level, so the engine, time, pools and data folder are reset first. The small helpers
 * step the dialog bubbles through their animation states, because nothing advances them by itself.
 * Talk runs an opener, lets the opening states exit and returns the last text bubble's words.
 * Choose clicks a visible answer and Close continues past a line. Both then run the closing exits,
 * so the next Talk starts from closed bubbles.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HintsTests
{
    // A level scene as the host builds it, with the level's dialog script of type T.
    static void Level<T>(Level level, Action place = null) where T : Dialog
    {
        // Resets the engine, time manager, pools and log, points the game at a new temporary data
        // folder, and starts it at the title, so no test inherits another's state.
        Play.Start();
        // The lambda is Play.Level's before callback: the test's objects and the dialog script are
        // made before the level scene builds. RunLevel and two seconds of frames follow.
        Play.Level(level, () => { place?.Invoke(); Scenes.Make<T>("Dialog"); });
    }




    /// <summary>
    /// First needs an exact match among active answers and throws if none matches; the closing
    /// animation then runs three exit-plus-1.2-second rounds.
    /// </summary>
    static void Choose(string answer) { Play.Answers().First(a => a.text.text == answer).button.onClick.Invoke(); Play.Animate<CloudClosing>(); }

    /// <summary>
    /// The half second lets the dialog show its bubbles before the opening state exits; the result
    /// is the text of the last DialogTextBubble found, so it reflects the newest line.
    /// </summary>
    static string Talk(Action start) { start(); Play.Seconds(0.5f); Play.Animate<CloudOpening>(); return Play.Said(); }

    /// <summary>
    /// Continuing ends the current line; without the closing exits the next dialog would find the
    /// bubbles still open.
    /// </summary>
    static void Close() { DialogManager.OnContinue(); Play.Animate<CloudClosing>(); }

    [Fact]
    public void RagnarIntroducesHimselfOnceThenChatsAndOffersTheQuestHintAfterItsDelay()
    {
        Level<Dialog>(global::Level.Tar);
        var ragnar = new GameObject("Ragnar", typeof(RagnarHints)).GetComponent<RagnarHints>();
        Assert.Equal("Ragnar introduces himself and offers to help Sigurd.", Talk(ragnar.Activate));
        Close();
        Assert.True(LevelManager.ContainsFact(Fact.RagnarIntroduced));
        Assert.StartsWith("Ragnar makes small talk", Talk(ragnar.Activate));
        Close();
        // Two minutes of frames, which the test expects to exceed the delay before Ragnar offers a
        // hint; a shorter wait would give small talk again.
        Play.Seconds(120);
        Assert.Equal("Ragnar offers a hint.", Talk(ragnar.Activate));
        // Choose already closed the bubbles, so the reply needs its own half-second wait and
        // opening before Said can read it.
        Choose("Sigurd asks for a hint.");
        Play.Seconds(0.5f); Play.Animate<CloudOpening>();
        Assert.Equal("Ragnar hints that an axe could bring the tree down across the rift.", Play.Said());
        Close();
        // Telling the hint marks every hint of the active quest told, after which hints are
        // reported disabled.
        Assert.True(QuestManager.GetActiveQuest().hints.All(h => h.isHintTold));
        Assert.False(QuestManager.IsHintEnabled());
    }

    [Fact]
    public void TheTapHintAndDieTitleFollowTheLevelStartThoughtAndTheHintHidesOnTheFirstStep()
    {
        Level<DialogLevel1>(global::Level.Tar);
        // The thought prefab is loaded from resources and given the Animator and Thought
        // components the level expects on it.
        var thought = Resources.Load<GameObject>(Thoughts.LEVEL1_START.GetStringValue());
        thought.AddComponent<Animator>(); thought.AddComponent<Thought>();
        var thinker = SceneManager.viking.GetComponent<ThinkingViking>();
        // Single throws unless exactly one Follow tracks the thinking viking; that object's
        // Animator plays his thought cloud.
        var cloud = UnityEngine.Object.FindObjectsOfType<Follow>().Single(f => f.target == thinker.transform).GetComponent<Animator>();
        var pointer = Singleton<UIManager>.Instance.Pointer;
        // The level's intro: the viking lies, then stands up, and the level's dialog starts his thought.
        Play.Log.Clear();
        SceneManager.vikingControl.LieDown();
        SceneManager.vikingControl.StandUp();
        Play.Seconds(3.5f);
        // The animations' part: the cloud reaches idle, the thought plays out, the viking's thought state exits.
        cloud.GetBehaviour<PlayerThoughtIdle>().OnStateEnter(cloud, default, 0);
        // Only the active Thought instance is the one the level started.
        UnityEngine.Object.FindObjectsOfType<Thought>().Single(t => t.gameObject.activeInHierarchy).GetComponent<Animator>().GetBehaviour<ThoughtMainState>().OnStateExit(null, default, 0);
        var body = SceneManager.viking.GetComponent<Animator>();
        body.GetBehaviour<PlayerThoughtOff>().OnStateExit(body, default, 0);
        Assert.True(Singleton<UIManager>.Instance.DieText.gameObject.activeSelf);
        // The die title appearing is not enough; the chain must also have logged no exception.
        Assert.False(Play.Logged("[exception]"));
        Assert.True(pointer.activeSelf);
        Assert.True(pointer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("tap"));
        // A single step of movement is what hides the tap pointer.
        SceneManager.viking.GetComponent<Move>().Use(1);
        Assert.False(pointer.activeSelf);
    }

    [Fact]
    public void AnAnswerShowsOnlyWhileItsItemIsHeldOrItsFactIsSet()
    {
        Level<Dialog>(global::Level.Mushrooms);
        // Starts the bard's running-quest dialog directly through the scene's dialog script.
        Talk(() => SceneManager.Dialogs.script.many("bardQuestRunning"));
        // Without the strings, two answers are visible; the give answer is not among them.
        Assert.Equal(2, Play.Answers().Length);
        Choose("Sigurd leaves it for now.");
        SceneManager.inventory.Pick(ItemName.STRINGS);
        Talk(() => SceneManager.Dialogs.script.many("bardQuestRunning"));
        Assert.Contains("Sigurd gives the strings.", Play.Answers().Select(a => a.text.text));
        Choose("Sigurd leaves it for now.");
        Talk(() => SceneManager.Dialogs.script.many("cartManFirst"));
        // Before OpenGates is set, the cart man offers one answer only.
        Assert.Single(Play.Answers());
        Choose("Sigurd leaves it for now.");
        LevelManager.SetFact(Fact.OpenGates);
        Talk(() => SceneManager.Dialogs.script.many("cartManFirst"));
        Assert.Contains("Sigurd says the gates are open.", Play.Answers().Select(a => a.text.text));
    }

    [Fact]
    public void TellingTheRoomsStoryCommitsTheChosenTriggersAndRunsItsLevel()
    {
        Level<DialogTavern>(global::Level.Tavern, () =>
        {
            // Made before the scene builds: a room that tells Lava's story, plus the room switcher
            // and tavern the storytelling needs.
            Scenes.Make<LevelRoom>("Room").level = global::Level.Lava;
            new GameObject("RoomSwitcher", typeof(RoomSwitcher));
            new GameObject("Tavern", typeof(Tavern));
        });
        var patrons = new GameObject("Patrons", typeof(LevelChooseDialog)).GetComponent<LevelChooseDialog>();
        Talk(patrons.Activate);
        // Ordered by text, so the check does not depend on the order the answer objects are found
        // in.
        Assert.Equal(new[] { "Sigurd leaves it for now.", "Sigurd tells the story of this room (Lava)." }, Play.Answers().Select(a => a.text.text).OrderBy(t => t));
        Choose("Sigurd tells the story of this room (Lava).");
        // Each choice leads to another line, whose bubbles must open before its answers can be
        // clicked.
        Play.Animate<CloudOpening>();
        Choose("The Red Knight dies.");
        Play.Animate<CloudOpening>();
        var panel = Singleton<UIManager>.Instance.TellStoryPanel;
        // Looks through inactive children too, since the panel's animators may sit under hidden
        // objects.
        Func<bool> opened = () => panel.GetComponentsInChildren<Animator>(true).Any(a => a.GetBool("Open"));
        Assert.False(opened());
        Choose("Sigurd kills the dragon.");
        Assert.True(opened());
        var state = Singleton<GameDataManager>.Instance.gameState;
        // Choosing the dragon's fate only opens the panel; the trigger is not committed until OK
        // is clicked.
        Assert.NotEqual(StoryEventName.KilledDragon, state.levelSessionDeclaredTriggers[TriggerName.FlowerDragon]);
        Program.Command("click tellStoryPanel/okButton");
        Play.Animate<CloudClosing>();
        // After OK, both story choices are stored in the session's declared triggers, keyed by
        // their trigger.
        Assert.Equal(StoryEventName.RedKnightDies, state.levelSessionDeclaredTriggers[TriggerName.RedKnight]);
        Assert.Equal(StoryEventName.KilledDragon, state.levelSessionDeclaredTriggers[TriggerName.FlowerDragon]);
        Play.Seconds(1);
        Program.Command("click tapToContinueLabel");
        // Five seconds after tapping to continue, the chosen room's level scene is expected to be
        // active.
        Play.Seconds(5);
        Assert.Equal("Level2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
