// Stands in for UnityEngine.LayerMask: layer names (unknown names get the next free user layer) and bit masks.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly string[] names = new string[32];
        static LayerMask() { Reset(); }

        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < 32; i++) if (names[i] == layerName) return i;
            // Unity instead returns -1 for a name that is not a defined layer.
            for (int i = 8; i < 32; i++) if (names[i] == null) { names[i] = layerName; return i; }
            return -1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
        internal static void Reset()
        {
            for (int i = 0; i < 32; i++) names[i] = i < builtIn.Length && builtIn[i] != "" ? builtIn[i] : null;
        }
    }
}
