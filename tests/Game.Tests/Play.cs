using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the game hold static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a fresh engine and data folder, and keeps what it logs.
public static class Play
{
    public static readonly List<string> Log = new List<string>();

    public static readonly string Root = typeof(Play).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
        .Cast<System.Reflection.AssemblyMetadataAttribute>().First(a => a.Key == "ProjectRoot").Value;

    public static string Fresh(string dataFolder = null)
    {
        Resources.RootPath = Path.Combine(Root, "Resources");
        // A new process starts unpaused: a pause a test left is lifted while its objects still stand.
        TimeManager.Resume();
        EngineLoop.Reset();
        TimeManager.Reset();
        // What a new process starts without: the pools of the objects that Reset destroyed.
        PoolManager.poolingSystems = null;
        Log.Clear();
        Debug.Sink = line => { lock (Log) Log.Add(line); };
        dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = dataFolder;
        return dataFolder;
    }

    // The start as `dotnet run --project host` does it: the title scene, one second of frames.
    public static string Start(string dataFolder = null)
    {
        dataFolder = Fresh(dataFolder);
        Program.Start(dataFolder);
        return dataFolder;
    }

    // A scene as the host builds it, with the test's own objects placed before it (its GameAgent wakes last) or after it.
    public static void Scene(string scene, Action before = null, Action after = null)
    {
        UnityEngine.SceneManagement.SceneManager.SceneBuilder = name =>
        {
            if (name == scene) before?.Invoke();
            Scenes.Build(name);
            if (name == scene) after?.Invoke();
        };
    }

    // A level run without the transition into that scene.
    public static void Level(global::Level level, Action before = null, Action after = null)
    {
        Scene(level.GetStringValue(), before, after);
        Singleton<LevelManager>.Instance.RunLevel(level, null, false);
        Seconds(2);
    }

    public static void Seconds(float seconds) { EngineLoop.RunSeconds(seconds, Program.FrameTime); }

    // An object as a scene holds it, not yet awake: at its place, with its parts given their scene defaults.
    public static T Place<T>(string name, Vector3 at, params Type[] more) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = at;
        foreach (var t in more) Scenes.Fill(t, go.AddComponent(t));
        return (T)Scenes.Fill(typeof(T), go.AddComponent(typeof(T)));
    }

    // The dialog bubbles' animation part: the state a dialog waits for exits (the stand-in animator enters no state by itself).
    public static void Animate<T>() where T : StateMachineListener
    {
        for (int i = 0; i < 3; i++) Bubbles<T>(1.2f);
    }

    public static void Bubbles<T>(float seconds = 1) where T : StateMachineListener
    {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<DialogBubble>()) b.animator.GetBehaviour<T>().OnStateExit(b.animator, default, 0);
        Seconds(seconds);
    }

    // The player taps an open dialog through to its end: the bubbles open, the tap skips the text, the bubbles close.
    public static void ContinueDialog()
    {
        Bubbles<CloudOpening>(); Bubbles<CloudOpening>();
        DialogManager.OnContinue();
        Seconds(1);
        Bubbles<CloudClosing>(); Bubbles<CloudClosing>();
    }

    public static string Said() { return UnityEngine.Object.FindObjectsOfType<DialogTextBubble>().Last().text.text; }

    public static DialogAnswer[] Answers() { return UnityEngine.Object.FindObjectsOfType<DialogAnswer>().Where(a => a.gameObject.activeInHierarchy).ToArray(); }

    public static bool Logged(string text) { lock (Log) return Log.Any(l => l.Contains(text)); }

    // A static field of the game's, set as a new process would have it.
    public static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(null, value);
    }
}
