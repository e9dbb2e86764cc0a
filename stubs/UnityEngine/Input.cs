// Stands in for UnityEngine.Input: keys, buttons, axes, mouse and touches fed by the host (PressKey, PressButton, SetAxis, Tap).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        // Each pressed name goes down on the frame after the press, stays held that frame, and is up the frame after.
        static readonly HashSet<string> queued = new HashSet<string>(), held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, KeyCode> buttonKeys = new Dictionary<string, KeyCode>
        {
            { "Jump", KeyCode.Space }, { "Cancel", KeyCode.Escape }, { "Submit", KeyCode.Return }, { "Fire1", KeyCode.Mouse0 },
        };
        static Vector2? queuedTap;
        static Touch[] queuedTouches;
        static Touch[] touchList = new Touch[0];
        static bool tapEnding;

        /// <summary>
        /// Settable here, and a tap moves it at the next frame; in Unity it is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static void PressKey(KeyCode key) { queued.Add("key:" + key); }
        public static void PressButton(string buttonName) { queued.Add("button:" + buttonName); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void Tap(Vector2 screenPoint) { queuedTap = screenPoint; queued.Add("key:" + KeyCode.Mouse0); }
        // One frame of touches (a drag: Began, Moved..., Ended), shown on the next frame.
        public static void SetTouches(params Touch[] touches) { queuedTouches = touches; }

        static bool Has(HashSet<string> set, KeyCode key)
        {
            if (set.Contains("key:" + key)) return true;
            foreach (var b in buttonKeys) if (b.Value == key && set.Contains("button:" + b.Key)) return true;
            return false;
        }
        static bool HasButton(HashSet<string> set, string name) { return set.Contains("button:" + name) || (buttonKeys.TryGetValue(name, out var k) && set.Contains("key:" + k)); }

        public static bool GetKey(KeyCode key) { return Has(held, key); }
        public static bool GetKeyDown(KeyCode key) { return Has(down, key); }
        public static bool GetKeyUp(KeyCode key) { return Has(up, key); }
        public static bool GetKey(string name) { return GetKey(KeyByName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyByName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyByName(name)); }
        /// <summary>
        /// An unknown button name gives false here, while Unity throws an ArgumentException for a
        /// button that is not set up.
        /// </summary>
        public static bool GetButton(string name) { return HasButton(held, name); }
        public static bool GetButtonDown(string name) { return HasButton(down, name); }
        public static bool GetButtonUp(string name) { return HasButton(up, name); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static float GetAxisRaw(string axisName)
        {
            if (axes.TryGetValue(axisName, out var v) && v != 0f) return v;
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
            // An unknown axis gives 0 here, while Unity throws an ArgumentException for an axis
            // that is not set up.
            return 0f;
        }
        /// <summary>
        /// Unsmoothed here, unlike Unity's GetAxis, which moves keyboard axes toward the raw value
        /// over several frames.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        static KeyCode KeyByName(string name)
        {
            name = name.Trim().ToLowerInvariant();
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return (KeyCode)name[0];
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
            }
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(held);
            held.Clear();
            down.Clear();
            down.UnionWith(queued);
            held.UnionWith(queued);
            // A name queued on consecutive frames stays held with no up, yet is down again on
            // every such frame, while Unity's GetKeyDown is true only on the first frame of a
            // hold.
            up.ExceptWith(queued);
            queued.Clear();
            if (tapEnding)
            {
                touchList = touchList.Select(t => { t.phase = TouchPhase.Ended; t.deltaPosition = Vector2.zero; return t; }).ToArray();
                tapEnding = false;
            }
            else touchList = new Touch[0];
            if (queuedTap.HasValue)
            {
                mousePosition = queuedTap.Value;
                touchList = new[] { new Touch { fingerId = 0, position = queuedTap.Value, phase = TouchPhase.Began, tapCount = 1 } };
                queuedTap = null;
                tapEnding = true;
            }
            if (queuedTouches != null) { touchList = queuedTouches; queuedTouches = null; }
        }
        internal static void Reset()
        {
            queued.Clear(); held.Clear(); down.Clear(); up.Clear(); axes.Clear();
            queuedTap = null; queuedTouches = null; tapEnding = false; touchList = new Touch[0]; mousePosition = Vector3.zero;
        }
    }
}
