/*
 * Tests startup and the title screen menu through Play and text commands sent with
 * Program.Command. Results are checked against files in the data folder, the active scene, and
 * lines recorded in Play.Log. NewProcess clears two static flags so that the next Play.Start
 * behaves like a fresh launch. The second-run test depends on this to start again on the same data
 * folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start and the title screen, driven as the host drives them.
public class TitleScreenTests
{
    static void NewProcess()
    {
        Play.SetStatic(typeof(TitleScreenLogic), "gameStarted", false);
        Play.SetStatic(typeof(APIInitializationManager), "isInitialized", false);
    }

    [Fact]
    public void FirstRunCreatesSaveFilesAndPlaysTheUnskippableIntro()
    {
        NewProcess();
        // Play.Start returns the data folder. On a first run, save.dat and app.dat are written
        // there, and the intro plays in Hidden mode.
        var data = Play.Start();
        Assert.True(File.Exists(Path.Combine(data, "save.dat")));
        Assert.True(File.Exists(Path.Combine(data, "app.dat")));
        Assert.Equal("TitleScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Play.Logged("full-screen movie: Movies/Intro.mp4 (Hidden)"));
        Assert.True(Play.Logged("Amplitude: init"));
    }

    [Fact]
    public void NextRunReadsAppSettingsBackAndTheIntroMaySkip()
    {
        NewProcess();
        var data = Play.Start();
        NewProcess();
        // Restarting on the same folder reads app.dat back, so isFirstLoad is false and the intro
        // runs as CancelOnInput.
        Play.Start(data);
        Assert.False(Singleton<GameDataManager>.Instance.appState.isFirstLoad);
        Assert.True(Play.Logged("full-screen movie: Movies/Intro.mp4 (CancelOnInput)"));
        Assert.False(Play.Logged("Game could not be loaded"));
    }

    [Fact]
    public void StartLoadsTarThroughTheLoadingScreenOnANewGame()
    {
        Play.Start();
        Program.Command("click Start");
        Play.Seconds(5);
        Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(Level.Tar, Singleton<LevelManager>.Instance.levelModel.name);
        Assert.True(Play.Logged("ShowValhallaLogoLoadingScreen"));
        Assert.NotNull(GameObject.Find("GameCamera"));
    }

    [Fact]
    public void ResetProgressAsksFirstThenWritesANewSave()
    {
        var data = Play.Start();
        Singleton<GameDataManager>.Instance.OpenStoryEvent(StoryEventName.KilledByRedKnight);
        // The first click only asks for confirmation; the story event stays open until Yes clears
        // it and writes save.dat.
        Program.Command("click ResetProgress");
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight]);
        Program.Command("click Yes");
        Assert.False(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight]);
        var saved = FileManager.LoadFromFile<GameState>("save.dat");
        Assert.False(saved.storyEventsOpened[StoryEventName.KilledByRedKnight]);
    }

    [Fact]
    public void ResetAchievementsReportsZeroToTheSocialStandIn()
    {
        Play.Start();
        Program.Command("click ResetAchievements");
        Assert.False(Play.Logged("[Social] progress"));
        Program.Command("click Yes");
        // Distinct counts repeated progress lines only once, so the check counts separate zero
        // reports made after Yes.
        lock (Play.Log) Assert.Equal(32, Play.Log.Where(l => l.StartsWith("[Social] progress ") && l.Contains(" = 0 ")).Distinct().Count());
        Assert.True(Play.Logged("[Social] achievements UI"));
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Start();
        // Escape on the title screen sets EngineLoop.QuitRequested.
        Program.Command("key Escape");
        Assert.True(EngineLoop.QuitRequested);
    }
}
