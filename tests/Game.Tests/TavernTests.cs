/*
 * Drives the game through the test host to check two Tavern flows: Archie interrupting a level
 * when a declared story event disagrees with what happens, and the Tavern's rooms and after-level
 * reflection. Each test starts a fresh game with Play.Start, sets story state in GameDataManager's
 * gameState, and runs a level with its own objects added before or after the scene is built. The
 * engine's animator enters no state by itself, so the tests call the state behaviours' enter and
 * exit hooks themselves, in the order the animations would play.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Archie's story-line interruption in a level, and the Tavern's rooms and after-level scene.
public class TavernTests
{
    /// <summary>
    /// Builds the object inactive so that parts added later do not wake until the caller activates
    /// it.
    /// </summary>
    static GameObject Inactive(string name, Vector3 at, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = at;
        return go;
    }

    // A voice as the inspector holds it: a blank clip.
    static LocalizedAudioClip Voice() { return (LocalizedAudioClip)Scenes.Fill(typeof(LocalizedAudioClip), new LocalizedAudioClip()); }

    [Fact]
    public void AStoryMismatchBringsArchieWhoShowsTheToldStoryAndReloadsTheCheckpoint()
    {
        Play.Start();
        // Set before the level runs, so the session already holds KilledDragon as the declaration
        // told for FlowerDragon.
        Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[TriggerName.FlowerDragon] = StoryEventName.KilledDragon;
        // The Dialog is made before the scene is built, so it exists before the level's GameAgent
        // wakes.
        Play.Level(global::Level.Lava, () => Scenes.Make<Dialog>("Dialog"));
        var archie = SceneManager.archie;
        // Only the DRAGON_KILL spot sits at (7,0,0), so Archie's position shows which spot the
        // interruption chose.
        foreach (var spot in UnityEngine.Object.FindObjectsOfType<ArchieDialogueLocation>())
            spot.transform.position = spot.fail == Fail.DRAGON_KILL ? new Vector3(7, 0, 0) : new Vector3(-50, 0, 0);
        var levels = Singleton<LevelManager>.Instance;
        var body = archie.GetComponentInChildren<Animator>();
        var status = UIManager.Instance.ArchieStatusUI;
        // The checkpoint is taken before the fact is set, so reloading it later must drop
        // DragonIntroduced.
        levels.OnCheckPoint("test", true);
        LevelManager.SetFact(Fact.DragonIntroduced, true);
        // The event matches the declaration, so the check passes and Archie is neither sent nor
        // shown.
        Assert.True(levels.CheckDeclaredEvent(TriggerName.FlowerDragon, StoryEventName.KilledDragon, Fail.DRAGON_SPARE));
        Assert.False(body.GetBool("Interrupt") || status.animator.GetBool("Open"));
        // SparedDragon against the declared KilledDragon fails the check, and Archie goes to the
        // spot whose fail is DRAGON_KILL.
        Assert.False(levels.CheckDeclaredEvent(TriggerName.FlowerDragon, StoryEventName.SparedDragon, Fail.DRAGON_KILL));
        Assert.Equal(new Vector3(7, 0, 0), archie.transform.position);
        Assert.True(body.GetBool("Interrupt") && status.animator.GetBool("Open") && status.gameObject.activeSelf);
        Assert.Equal("Dragon", status.avatar.name.text);
        Assert.Equal("Told: KilledDragon.", status.avatar.status.text);
        // The animations' part: Archie's animator enters the talking state, later leaves the hide state.
        body.GetBehaviour<ArchieTalking>().OnStateEnter(body, default, 0);
        Play.Seconds(0.5f);
        Play.Animate<CloudOpening>();
        Assert.StartsWith("Archie interrupts", Play.Said());
        DialogManager.OnContinue();
        Play.Animate<CloudClosing>();
        // The checkpoint reload has restored the facts from before DragonIntroduced was set.
        Assert.False(LevelManager.ContainsFact(Fact.DragonIntroduced));
        Assert.True(body.GetBool("Hide") && status.animator.GetBool("Close"));
        // Exiting the hide state moves Archie away to (-50,0,0).
        body.GetBehaviour<ArchieHide>().OnStateExit(body, default, 0);
        Assert.Equal(new Vector3(-50, 0, 0), archie.transform.position);
        // The interruption does not mark the level completed.
        Assert.False(Singleton<GameDataManager>.Instance.gameState.lastPlayableLevelData.isCompleted);
    }

    // A room as the Tavern holds it: its trigger area and the shadow over it.
    static MeshRenderer Room(Level level)
    {
        var go = Inactive(level + "Room", Vector3.zero);
        ((LevelRoom)Scenes.Fill(typeof(LevelRoom), go.AddComponent<LevelRoom>())).level = level;
        // The shadow is activated before its room, so the LevelRoom wakes with the shadow already
        // present.
        var shadow = Inactive("Shadow", Vector3.zero, go.transform).AddComponent<MeshRenderer>();
        shadow.gameObject.SetActive(true);
        go.SetActive(true);
        return shadow;
    }

    [Fact]
    public void ATavernRoomStaysShadowedUntilItsLevelIsAvailable()
    {
        Play.Start();
        MeshRenderer tar = null, lava = null;
        // Both rooms are placed before the Tavern scene is built, so they wake with the scene.
        Play.Level(global::Level.Tavern, () => { tar = Room(global::Level.Tar); lava = Room(global::Level.Lava); });
        // Tar is available from the start, so its shadow is off, while Lava stays shadowed.
        Assert.False(tar.enabled);
        Assert.True(lava.enabled);
        // Opening KilledByRedKnight makes Lava available, and a tenth of a second of frames is
        // enough for the room to lift its shadow.
        Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight] = true;
        Play.Seconds(0.1f);
        Assert.False(lava.enabled);
    }

    // The Tavern's thought cloud prefab, as Scenes.Prefabs prepares the levels' one.
    static void Intro()
    {
        var intro = Inactive("IntroTavern", Vector3.zero).AddComponent<IntroTavern>();
        Scenes.Fill(typeof(IntroTavern), intro);
        // A blank voice clip stands in for the one the inspector would set.
        intro.sigurdLevel2DragonAliveVoice = Voice();
        Scenes.Make<DialogTavern>("Dialog");
        intro.gameObject.SetActive(true);
    }

    [Fact]
    public void TheTavernPlaysSigurdsReflectionOnlyAfterACompletedLevel()
    {
        Play.Start();
        var state = Singleton<GameDataManager>.Instance.gameState;
        state.lastPlayableLevelData = new LastPlayableLevelData(global::Level.Lava);
        state.triggers[TriggerName.RedKnight] = StoryEventName.RedKnightSurvives;
        state.triggers[TriggerName.FlowerDragon] = StoryEventName.SparedDragon;
        // With the last level not completed, no reflection starts.
        Play.Level(global::Level.Tavern, after: Intro);
        Assert.False(ThinkingCharacter.somebodyThinkingNow);
        state.lastPlayableLevelData.isCompleted = true;
        Play.Level(global::Level.Tavern, after: Intro);
        Assert.True(ThinkingCharacter.somebodyThinkingNow);
        ThinkThrough();
        Play.Seconds(0.5f);
        Play.Animate<CloudOpening>();
        Assert.Equal("Sigurd recalls that the Red Knight survived.", Play.Said());
    }

    // The Red Knight survived thought: the cloud reaches idle, the thought plays out, the cloud closes.
    static void ThinkThrough()
    {
        // The Animator and Thought parts are added to the loaded prefab before the cloud reaches
        // idle, since the shown thought is then found by its Thought part.
        var thought = Resources.Load<GameObject>(Thoughts.TAVERN_AFTER_LEVEL_2_RK_SURVIVES.GetStringValue());
        thought.AddComponent<Animator>(); thought.AddComponent<Thought>();
        // The player's cloud is the Follow that tracks the viking.
        var cloud = UnityEngine.Object.FindObjectsOfType<Follow>().Single(f => f.target == SceneManager.viking.transform).GetComponent<Animator>();
        cloud.GetBehaviour<PlayerThoughtIdle>().OnStateEnter(cloud, default, 0);
        var shown = UnityEngine.Object.FindObjectsOfType<Thought>().Single(t => t.gameObject.activeInHierarchy);
        shown.GetComponent<Animator>().GetBehaviour<ThoughtMainState>().OnStateExit(null, default, 0);
        cloud.GetBehaviour<PlayerThoughtOff>().OnStateExit(cloud, default, 0);
    }

    [Fact]
    public void WithNeitherDragonOutcomeTheReflectionAfterLevelTwoEndsWithoutAVoice()
    {
        Play.Start();
        var state = Singleton<GameDataManager>.Instance.gameState;
        // No FlowerDragon trigger is set, so neither dragon outcome is known.
        state.lastPlayableLevelData = new LastPlayableLevelData(global::Level.Lava) { isCompleted = true };
        state.triggers[TriggerName.RedKnight] = StoryEventName.RedKnightSurvives;
        Play.Level(global::Level.Tavern, after: Intro);
        ThinkThrough();
        Play.Seconds(0.5f);
        // The reflection has ended and has given the viking control back.
        Assert.False(ThinkingCharacter.somebodyThinkingNow || SceneManager.vikingControl.IsLocked);
    }
}
