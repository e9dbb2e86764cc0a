// Stands in for UnityEngine.SceneManagement: scenes whose objects the host builds through SceneManager.SceneBuilder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return SceneManager.names.TryGetValue(handle, out var n) ? n : null; } }
        public int buildIndex { get { return SceneManager.BuildIndex(name); } }
        public bool isLoaded { get { return handle == SceneManager.active.handle || handle == SceneManager.DontDestroyHandle; } }
        public bool IsValid() { return SceneManager.names.ContainsKey(handle); }
        public GameObject[] GetRootGameObjects() { int h = handle; return Engine.objects.Where(g => g.transform.parent == null && g.sceneHandle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        internal const int DontDestroyHandle = -1;
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string> { { 0, "" }, { DontDestroyHandle, "DontDestroyOnLoad" } };
        internal static Scene active = new Scene(0);
        static int nextHandle = 1;
        static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();

        public static Action<string> SceneBuilder;
        public static List<string> ScenesInBuild = new List<string>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        internal static int BuildIndex(string name) { return ScenesInBuild.IndexOf(name); }
        public static Scene GetActiveScene() { return active; }
        public static int sceneCountInBuildSettings { get { return ScenesInBuild.Count; } }

        /// <summary>
        /// Any name is queued, even one missing from ScenesInBuild; Unity refuses to load a scene
        /// that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName) { loads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, null)); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(ScenesInBuild[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            loads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(ScenesInBuild[sceneBuildIndex]); }

        // Called at a frame's start (loads asked for outside a frame) and at its end (loads asked for during it).
        internal static void ProcessLoads(bool endOfFrame)
        {
            while (loads.Count > 0)
            {
                var next = loads[0];
                var op = next.Value;
                if (op != null)
                {
                    if (!endOfFrame) return;
                    // Progress rises by fixed steps of 0, 0.45 and 0.9, one step at each frame
                    // end, so an async load that is allowed to activate switches scenes at its
                    // third frame end; Unity's progress follows real loading.
                    if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.45f); return; }
                    if (!op.allowSceneActivation) return;
                }
                loads.RemoveAt(0);
                Switch(next.Key);
                op?.Complete();
                if (op != null) return;
            }
        }

        static void Switch(string sceneName)
        {
            var old = active;
            foreach (var g in Engine.objects.Where(g => g.transform.parent == null && g.sceneHandle != DontDestroyHandle).ToList())
                Engine.DestroyNow(g);
            sceneUnloaded?.Invoke(old);
            if (old.handle != 0) names.Remove(old.handle);
            active = new Scene(nextHandle++);
            names[active.handle] = sceneName;
            Time.LevelLoaded();
            Engine.BuildDeferred(() => SceneBuilder?.Invoke(sceneName));
            Debug.Log("[engine] Scene loaded: " + sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            loads.Clear();
            names.Clear(); names[0] = ""; names[DontDestroyHandle] = "DontDestroyOnLoad";
            active = new Scene(0);
            nextHandle = 1;
        }
    }
}
