/*
 * Runs the level flow end to end with the Play helper. Each test starts the game, either directly
 * or through Load, and then loads a level into its real scene. It moves time forward with
 * Play.Seconds and checks three things: the GameDataManager and LevelManager singletons, and
 * save.dat read back through FileManager. Handlers on LevelManager events are attached before the
 * call that raises them. Facts and story events are checked both in memory and in the save, which
 * tells session state apart from saved state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static StoryEventName;

// Level loading, the story model, checkpoints, death and level end, on objects placed as a level scene holds them.
public class StoryTests
{
    static GameDataManager Data => Singleton<GameDataManager>.Instance;
    static LevelManager Levels => Singleton<LevelManager>.Instance;
    /// <summary>
    /// Reads the name of Unity's active scene, which is how these tests tell the title screen,
    /// level scenes and the tavern apart.
    /// </summary>
    static string Active => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>
    /// Starts the game and then hands the level and the optional before action to Play.Level; the
    /// fact test uses before to place objects into the level being loaded.
    /// </summary>
    static void Load(Level level, Action before = null)
    {
        Play.Start();
        Play.Level(level, before);
    }

    [Fact]
    public void RunLevelHoldsTheSceneAtNinetyPercentUntilThePredicateThenStartsTheSession()
    {
        Play.Start();
        Data.gameState.levelSessionTriggers[TriggerName.RedKnight] = RedKnightDies;
        Data.SelectStartItem(ItemName.HORN);
        var announced = Level.None;
        float progress = 0;
        bool go = false;
        Levels.OnStartLoadingNewLevel += l => announced = l;
        Levels.OnLevelLoadingProgressChanged += p => progress = p;
        // The predicate go holds the load: after two seconds the level is announced and progress
        // reads 0.9, but the title screen is still active and no levelModel exists.
        Levels.RunLevel(Level.Lava, () => go);
        Play.Seconds(2);
        Assert.Equal(Level.Lava, announced);
        Assert.Equal(0.9f, progress, 3);
        Assert.Equal("TitleScreen", Active);
        Assert.Null(Levels.levelModel);
        // Releasing the predicate lets the switch to scene Level2 finish within a second. The HORN
        // start item then shows as a count of 1, and the save records Lava as the last playable
        // level.
        go = true;
        Play.Seconds(1);
        Assert.Equal("Level2", Active);
        Assert.Equal(Level.Lava, Levels.levelModel.name);
        Assert.Equal(1, Levels.levelSession.Items[ItemName.HORN]);
        Assert.Equal(RedKnightDies, Levels.levelSession.constant.triggers[TriggerName.RedKnight]);
        Assert.Equal(Level.Lava, FileManager.LoadFromFile<GameState>("save.dat").lastPlayableLevelData.level);
    }

    [Fact]
    public void WithoutTransitionTheLevelIsAnnouncedOnlyOnceThePredicatePasses()
    {
        Play.Start();
        var announced = Level.None;
        bool go = false;
        Levels.OnStartLoadingNewLevel += l => announced = l;
        // The third argument false loads without the transition, so unlike the test above, nothing
        // is announced until the predicate passes.
        Levels.RunLevel(Level.Tar, () => go, false);
        Play.Seconds(1);
        Assert.Equal(Level.None, announced);
        go = true;
        Play.Seconds(1);
        Assert.Equal(Level.Tar, announced);
        Assert.Equal("Level1", Active);
    }

    [Fact]
    public void FactsLiveInTheSessionOrTheSaveAndTheSceneTunesToThem()
    {
        GameObject hidden = null, kept = null;
        Load(Level.Tar, () =>
        {
            // Hidden needs WeaponFounded on, which is not yet set when the level loads.
            hidden = Variant("Hidden", typeof(CheckFact), c => { ((CheckFact)c).fact = Fact.WeaponFounded; ((CheckFact)c).on = true; });
            kept = Variant("Kept", typeof(StoryEventUnlocked), c => ((StoryEventUnlocked)c).unlocked = false);
        });
        // Unity's overloaded == reports a destroyed object as null, so this checks that Hidden was
        // removed while Kept remained.
        Assert.True(hidden == null);
        Assert.False(kept == null);
        // A fact set without global lives only in the session, so save.dat lacks it; a global fact
        // is written to save.dat.
        LevelManager.SetFact(Fact.WeaponFounded);
        LevelManager.SetFact(Fact.RagnarIntroduced, global: true);
        Assert.True(LevelManager.ContainsFact(Fact.WeaponFounded) && LevelManager.ContainsFact(Fact.RagnarIntroduced));
        Assert.False(FileManager.LoadFromFile<GameState>("save.dat").facts.ContainsKey(Fact.WeaponFounded.ToString()));
        Assert.True(FileManager.LoadFromFile<GameState>("save.dat").facts.ContainsKey(Fact.RagnarIntroduced.ToString()));
        // Passing false clears the fact again.
        LevelManager.SetFact(Fact.WeaponFounded, false);
        Assert.False(LevelManager.ContainsFact(Fact.WeaponFounded));
    }

    // A piece that exists by the conditions of its child, as a scene holds it.
    static GameObject Variant(string name, Type condition, Action<Component> set)
    {
        var go = new GameObject(name);
        // The object is kept inactive while its pieces are added, so ExistsByCondition and the
        // condition child are all in place when activation starts their Unity callbacks.
        go.SetActive(false);
        go.AddComponent<ExistsByCondition>();
        var child = new GameObject("Condition");
        child.transform.SetParent(go.transform);
        set(child.AddComponent(condition));
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void ACheckpointKeepsASnapshotThatLoadingRestores()
    {
        Load(Level.Tar);
        bool loaded = false;
        Levels.OnCheckPointLoaded += () => loaded = true;
        LevelManager.SetFact(Fact.WeaponFounded);
        Levels.levelSession.Items[ItemName.HORN] = 1;
        Levels.OnCheckPoint("bridge");
        LevelManager.SetFact(Fact.OpponentFounded);
        Levels.levelSession.Items[ItemName.HORN] = 0;
        Levels.LoadCheckpointWithoutSceneReloading();
        Assert.True(loaded);
        Assert.Equal("bridge", Levels.levelSession.CheckPointName);
        Assert.True(LevelManager.ContainsFact(Fact.WeaponFounded));
        Assert.False(LevelManager.ContainsFact(Fact.OpponentFounded));
        Assert.Equal(1, Levels.levelSession.Items[ItemName.HORN]);
        Assert.False(SceneManager.vikingControl.IsLocked);
    }

    [Fact]
    public void FallingOutOfTheLevelKillsAndRevivesAtTheCheckpointWithoutCompleting()
    {
        Load(Level.Tar);
        // A height of -500 is below the level; within one second the viking is dead and the
        // VikingDie fact is set.
        SceneManager.viking.transform.position = new Vector3(0, -500, 0);
        Play.Seconds(1);
        var death = SceneManager.vikingDeath;
        Assert.False(death.alive);
        Assert.True(LevelManager.ContainsFact(Fact.VikingDie));
        SceneManager.viking.transform.position = Vector3.zero;
        // After five seconds the FallToAbyss story event is open, the viking is alive again,
        // VikingDie is cleared, and Tar is still in scene Level1 and not completed.
        Play.Seconds(5);
        Assert.True(Data.gameState.storyEventsOpened[FallToAbyss]);
        Assert.True(death.alive);
        Assert.False(LevelManager.ContainsFact(Fact.VikingDie));
        Assert.False(Data.LevelCompleted(Level.Tar));
        Assert.Equal("Level1", Active);
    }

    [Fact]
    public void AFinishingEndingCompletesTheLevelAndReturnsToTheTavern()
    {
        Load(Level.Tar);
        // An item held at the finish is recorded in gameState.collectedItems.
        Levels.levelSession.Items[ItemName.LANTERN] = 1;
        Levels.FinishLevelWithEnding(KilledByRedKnight, false);
        // Completion is recorded at once, while the move to the Tavern scene happens within the
        // following three seconds.
        Assert.True(Data.gameState.lastPlayableLevelData.isCompleted);
        Assert.True(Data.gameState.collectedItems[ItemName.LANTERN]);
        Play.Seconds(3);
        Assert.Equal("Tavern", Active);
        Assert.True(Data.LevelCompleted(Level.Tar));
    }
}
