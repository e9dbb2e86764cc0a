// Stands in for UnityEngine.Resources and TextAsset: files under Resources.RootPath load as TextAsset; other assets are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return (byte[])data.Clone(); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        public static string RootPath = "Resources";
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Art is not shipped: a prefab, sprite, clip or texture that no file stands for is a blank placeholder.
            var file = FindFile(path);
            if (file == null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            // Unity returns null for a path with no asset; here only a text asset request does.
            return FromFile(file ?? Path.Combine(RootPath, path), systemTypeInstance);
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(RootPath, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => FromFile(f, systemTypeInstance)).Where(o => o != null).ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
        /// <summary>
        /// This does nothing here, so the asset stays cached and usable, unlike Unity, which
        /// unloads it.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        static string FindFile(string path)
        {
            var full = Path.Combine(RootPath, path);
            var dir = Path.GetDirectoryName(full);
            if (string.IsNullOrEmpty(dir)) dir = ".";
            if (!Directory.Exists(dir)) return null;
            var stem = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == stem).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        static Object FromFile(string file, Type type)
        {
            string key = file + "|" + type.FullName;
            if (cache.TryGetValue(key, out var cached) && cached) return cached;
            string stem = Path.GetFileNameWithoutExtension(file);
            Object asset;
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file)) asset = new TextAsset(File.ReadAllBytes(file));
            else if (type == typeof(GameObject)) asset = new GameObject(stem, true);
            else if (typeof(Component).IsAssignableFrom(type)) asset = type.IsAbstract ? null : new GameObject(stem, true).AddComponent(type);
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) asset = (Object)Activator.CreateInstance(type, true);
            else asset = null;
            if (asset == null) return null;
            asset.name = stem;
            return cache[key] = asset;
        }

        internal static void Reset() { cache.Clear(); }
    }
}
