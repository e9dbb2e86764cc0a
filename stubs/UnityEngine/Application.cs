// Stands in for UnityEngine.Application: data folders and platform facts the host sets, Quit, OpenURL.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, PS4 = 25, XboxOne = 27, Switch = 32
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        static string dataFolder;
        public static string persistentDataPath
        {
            // Unity returns a per-platform user folder; this stub uses a PersistentData folder
            // under the current directory and creates it on every read.
            get { if (dataFolder == null) dataFolder = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"); Directory.CreateDirectory(dataFolder); return dataFolder; }
            set { dataFolder = value; }
        }
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version { get; set; } = "1.0";
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit() { Engine.Quit(); }
        /// <summary>
        /// Only logs the URL here, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[engine] OpenURL: " + url); }
    }
}
