/*
 * Drives GameDataManager after Play.Start to check how opening a story event changes the game
 * state, the save file and listeners, how the level model and its endings pick the next level, and
 * which levels are available. Each test begins with a start-up, so the singleton holds freshly
 * built state. Assertions often read save.dat back through FileManager, which shows the change was
 * written to disk and not only held in memory. The last test puts an unreadable save in a fresh
 * data folder before starting, to check the fall-back to a new game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static StoryEventName;

// Progress, locks and the game model that GameDataManager builds, from the start as the host runs it.
public class ProgressTests
{
    /// <summary>
    /// Looked up on each use, so after every Play.Start it reads the instance that start produced
    /// rather than an older one.
    /// </summary>
    static GameDataManager Data => Singleton<GameDataManager>.Instance;

    [Fact]
    public void OpeningAStoryEventSetsItsTriggersSavesAndAnnounces()
    {
        Play.Start();
        var heard = StoryEventName.None;
        // The handler is attached after start-up, so only the event opened below can set heard;
        // None means nothing was announced.
        Data.OnStoryEventOpened += e => heard = e;
        Data.OpenStoryEvent(SparedDragon);
        Assert.Equal(SparedDragon, heard);
        // Reading the file straight after the call shows that OpenStoryEvent saved before it
        // returned.
        var saved = FileManager.LoadFromFile<GameState>("save.dat");
        Assert.True(saved.storyEventsOpened[SparedDragon]);
        // One opening writes the same event into both the persistent triggers and the
        // level-session triggers for FlowerDragon.
        Assert.Equal(SparedDragon, saved.triggers[TriggerName.FlowerDragon]);
        Assert.Equal(SparedDragon, saved.levelSessionTriggers[TriggerName.FlowerDragon]);
        Assert.Equal(new[] { SparedDragon }, saved.storyEventsOpeningHistory);
    }

    [Fact]
    public void TheGameModelHoldsEveryLevelWithItsEndingsAndNextLevels()
    {
        Play.Start();
        Assert.Equal(new[] { Level.Tar, Level.Lava, Level.Mushrooms, Level.Jabberwocky, Level.FlyingShip, Level.Vampire, Level.Giant, Level.Tavern },
            Data.CurrentGameModel.levels.Select(l => l.name));
        Assert.Equal(Level.Lava, Data.FindEnding(KilledByRedKnight).NextLevelName);
        Assert.False(Data.FindEnding(BoilingTar).IsFinishingEnding());
        Assert.True(Data.FindEnding(BoilingTar).isDeath);
        Assert.False(Data.FindEnding(KilledDragon).isDeath);
        Assert.Equal(Level.Lava, Data.FindLevelByEnding(KilledDragon).name);
        // With EggFound still closed, this ending leads to Vampire; after EggFound is opened, the
        // same ending leads to Jabberwocky, so NextLevelName follows the current story state.
        Assert.Equal(Level.Vampire, Data.FindEnding(KilledByGreenKnightInFightVariation1).NextLevelName);
        Assert.Equal(Level.FlyingShip, Data.FindEnding(KilledByGreenKnightInFightVariation2).NextLevelName);
        Data.OpenStoryEvent(EggFound);
        Assert.Equal(Level.Jabberwocky, Data.FindEnding(KilledByGreenKnightInFightVariation1).NextLevelName);
    }

    [Fact]
    public void LevelsOpenOnlyThroughTheStoryEventsTheModelNames()
    {
        Play.Start();
        // Tar and Tavern are open with no story events opened.
        Assert.True(GameDataManager.Available(Level.Tar));
        Assert.True(GameDataManager.Available(Level.Tavern));
        Level[] locked = { Level.Lava, Level.Mushrooms, Level.Jabberwocky, Level.FlyingShip, Level.Vampire, Level.Giant };
        StoryEventName[] keys = { KilledByRedKnight, SparedDragon, EggFound, KilledByGreenKnightInFightVariation2, WarlockFight, VampireSlayer };
        // Each level is checked while its key is still closed, after the earlier keys were opened,
        // and then again after its own key; so no earlier key opens a later level.
        for (int i = 0; i < keys.Length; i++)
        {
            Assert.False(GameDataManager.Available(locked[i]));
            Data.OpenStoryEvent(keys[i]);
            Assert.True(GameDataManager.Available(locked[i]));
        }
    }

    [Fact]
    public void CompletionHistoryStartItemsAndVisitedRoomsFollowTheRules()
    {
        Play.Start();
        // BoilingTar is a death ending, and opening it leaves Tar not completed.
        Data.OpenStoryEvent(BoilingTar);
        Assert.False(Data.LevelCompleted(Level.Tar));
        Data.OpenStoryEvent(KilledByRedKnight);
        Data.OpenStoryEvent(RedKnightDies);
        Data.OpenStoryEvent(KilledDragon);
        Assert.True(Data.LevelCompleted(Level.Tar));
        // Four events are opened but there are three entries, and Tar appears twice, so the
        // history keeps repeats.
        Assert.Equal(new[] { Level.Tar, Level.Tar, Level.Lava }, Data.LevelCompletionHistory());
        foreach (var item in new[] { ItemName.HORN, ItemName.HORN, ItemName.EGG, ItemName.AXE }) Data.CollectItem(item);
        // Both HORN collections are left out of startItems, while EGG and AXE are kept in the
        // order they were collected.
        Assert.Equal(new[] { ItemName.EGG, ItemName.AXE }, Data.gameState.startItems);
        Data.VisitTavernRoom(Level.Lava);
        Assert.True(FileManager.LoadFromFile<GameState>("save.dat").tavernRoomVisited[Level.Lava]);
    }

    [Fact]
    public void ABrokenSaveFallsBackToANewGame()
    {
        // Fresh returns the data folder, so the broken save is in place before the start reads it.
        var data = Play.Fresh();
        File.WriteAllText(Path.Combine(data, "save.dat"), "not a save");
        Play.Start(data);
        // Both the game in memory and the file on disk are initialized, so the new game was saved
        // over the broken file.
        Assert.True(Data.gameState.Initialized());
        Assert.True(FileManager.LoadFromFile<GameState>("save.dat").Initialized());
    }
}
