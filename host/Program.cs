// The start: does the engine player's part. It sets the data folders, builds each scene's objects,
// loads the title scene, runs frames and turns typed lines into the player's input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of one simulated frame, 1/30 s. The key and tap commands run three frames (0.1 s)
    /// after their input.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        // The data folder is the first argument, else the GAME_DATA environment variable, else
        // "data" relative to the working directory.
        Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA") ?? "data");
        string line;
        // Lines are read until the input ends, the engine loop asks to quit, or a line trims to
        // "quit". Every other line's answer is printed, an empty one included.
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.WriteLine(Command(line));
        }
        return 0;
    }

    public static void Start(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        // The folder is stored as an absolute path, resolved against the working directory at
        // start.
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        // The search runs only when the current root lacks a Dialogs folder.
        if (!Directory.Exists(Path.Combine(Resources.RootPath, "Dialogs"))) Resources.RootPath = FindResources();
        // The prefabs are completed before any scene loads. The builder is installed before the
        // first LoadScene so that the title scene is built through Scenes.Build.
        Scenes.Prefabs();
        UnityEngine.SceneManagement.SceneManager.SceneBuilder = Scenes.Build;
        UnityEngine.SceneManagement.SceneManager.LoadScene(Level.TitleScreen.GetStringValue());
        // One second of frames lets the title scene start up before the first line is read.
        EngineLoop.RunSeconds(1f, FrameTime);
    }

    /// <summary>
    /// Walks up from the working directory, and then from the application's base directory, to the
    /// first ancestor that holds Resources/Dialogs, and returns that Resources path.
    /// </summary>
    static string FindResources()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Resources", "Dialogs")))
                    return Path.Combine(dir.FullName, "Resources");
        // Neither walk found one, so the relative "Resources" is used.
        return "Resources";
    }

    // One typed line of input; answers what was done.
    public static string Command(string line)
    {
        // Splitting on spaces drops empty entries, so "click   Start" gives [click, Start]. The
        // rest is rejoined with single spaces, so a name of several words still matches.
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        var rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                var target = GameObject.Find(rest);
                if (target == null) return "no object named " + rest;
                // Each MonoBehaviour on the object that implements IPointerClickHandler gets one
                // fresh event. One frame then runs so the click's effects happen before the
                // answer.
                foreach (var handler in target.GetComponents<MonoBehaviour>().OfType<IPointerClickHandler>())
                    handler.OnPointerClick(new PointerEventData());
                EngineLoop.Frame(FrameTime);
                return "clicked " + rest;
            case "key":
                // A name that parses as a KeyCode, ignoring case, is pressed as a key: "key space"
                // gives KeyCode.Space. Any other name goes to PressButton.
                if (Enum.TryParse(rest, true, out KeyCode key)) Input.PressKey(key);
                else Input.PressButton(rest);
                EngineLoop.RunSeconds(3 * FrameTime, FrameTime);
                return "pressed " + rest;
            case "tap":
                // Needs two numbers after "tap". With fewer words the index throws, and a word
                // that is not a number throws from Number.
                Input.Tap(new Vector2(Number(words[1]), Number(words[2])));
                EngineLoop.RunSeconds(3 * FrameTime, FrameTime);
                return "tapped " + rest;
            case "wait":
                EngineLoop.RunSeconds(Number(rest), FrameTime);
                return "waited " + rest;
            default:
                return "commands: click NAME, key NAME, tap X Y, wait SECONDS, quit";
        }
    }

    /// <summary>
    /// Parsed with the invariant culture, so "0.5" reads as one half whatever the machine's locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
