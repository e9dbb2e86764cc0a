// Stands in for UnityEngine.Debug: log lines go to Debug.Sink (the console by default); drawing calls do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static Action<string> Sink = Console.WriteLine;

        static void Write(string prefix, object message) { Sink?.Invoke(prefix + (message == null ? "Null" : message.ToString())); }
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context object is ignored here; in Unity it links the message to that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("[warning] ", message); }
        public static void LogWarning(object message, Object context) { Write("[warning] ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("[warning] ", string.Format(format, args)); }
        public static void LogError(object message) { Write("[error] ", message); }
        public static void LogError(object message, Object context) { Write("[error] ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("[error] ", string.Format(format, args)); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write("[error] ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("[exception] ", exception); }
        public static void LogException(Exception exception, Object context) { Write("[exception] ", exception); }
        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
    }
}
