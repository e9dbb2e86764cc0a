// Stands in for the engine's device services: full-screen movies (logged), WWW (no network) and SystemInfo (fixed strings naming the stand-in).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

    public static class Handheld
    {
        // No movie is shown: the request is logged and the call returns at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("[Handheld] full-screen movie: " + path + " (" + controlMode + ")");
            return true;
        }
    }

    // Done at once: a local file (file:// or a plain path) is read, anything else fails with an error, as there is no network.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public readonly string url;
        public byte[] bytes { get; } = new byte[0];
        public string error { get; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            string path = url != null && url.StartsWith("file://") ? url.Substring(7) : url;
            if (path != null && !path.Contains("://") && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "no network in the stand-in engine: " + url;
        }

        public void Dispose() { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "stand-in-engine-device"; } }
        public static string operatingSystem { get { return "Stand-in engine on " + RuntimeInformation.OSDescription; } }
    }
}
