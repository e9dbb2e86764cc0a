// Stands in for the engine's rendering: cameras map screen to world for real, renderers, materials and textures hold values, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The size starts at 1280 by 720 and changes only through SetResolution, unlike Unity,
        /// where these report the real window size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static float dpi { get; set; } = 96f;

        // The host sets the window size it pretends to have.
        public static void SetResolution(int width, int height, bool fullscreen = false)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        float? fixedAspect;

        public float aspect
        {
            get { return fixedAspect ?? (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); }
            set { fixedAspect = value; }
        }

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                var cams = FindObjectsOfType<Camera>().Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).ToArray();
                // Unity returns null when no enabled camera is tagged MainCamera; falling back to
                // the first enabled camera is this stub's own behaviour.
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }

        // Half the height of the view at the given distance in front of the camera (the view is never rotated).
        float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : Mathf.Abs(distance) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight(position.z), hw = hh * aspect;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2f * hw, c.y + (position.y - 0.5f) * 2f * hh, c.z + position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float z = position.z - c.z, hh = HalfHeight(z), hw = hh * aspect;
            return new Vector3(((position.x - c.x) / (2f * hw) + 0.5f) * Screen.width, ((position.y - c.y) / (2f * hh) + 0.5f) * Screen.height, z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Material shared;
        [NonSerialized] bool instanced;

        // Reading material gives this renderer its own copy of the shared material, once (a copy made by Instantiate makes its own).
        public Material material
        {
            get
            {
                if (!instanced) { shared = shared != null ? new Material(shared) : new Material(); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; instanced = false; }
        }

        /// <summary>
        /// Here this is only enabled and active in hierarchy; in Unity it is true only while some
        /// camera actually renders the renderer, so an off-screen renderer reads as visible here
        /// but not in Unity.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public float startWidth = 1f, endWidth = 1f;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(0, value)); }
        }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Shader : Object
    {
        static readonly List<string> propertyNames = new List<string>();

        /// <summary>
        /// Every name gives a new Shader, even a name no shader has, whereas Unity returns null for
        /// an unknown name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name)
        {
            int i = propertyNames.IndexOf(name);
            if (i < 0) { propertyNames.Add(name); i = propertyNames.Count - 1; }
            return i;
        }

        internal static string IDToProperty(int id) { return id >= 0 && id < propertyNames.Count ? propertyNames[id] : "#" + id; }
    }

    // Holds the property values set on it; a property not set reads as its default.
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source.props) props[kv.Key] = kv.Value;
        }

        T Get<T>(string name, T fallback) { return props.TryGetValue(name, out object v) ? (T)v : fallback; }

        /// <summary>
        /// This is true only for a property set on this material or copied from its source; Unity
        /// answers from the properties the shader declares, whether set or not.
        /// </summary>
        public bool HasProperty(string name) { return props.ContainsKey(name); }
        public bool HasProperty(int nameID) { return HasProperty(Shader.IDToProperty(nameID)); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.IDToProperty(nameID), value); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IDToProperty(nameID), value); }
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST.offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }

        public Color color { get { return Get("_Color", Color.white); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST.scale", Vector2.one); } set { props["_MainTex_ST.scale"] = value; } }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public RenderTextureFormat format = RenderTextureFormat.Default;
        public int depth;
        bool created;

        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format;
        }

        public bool Create() { return created = true; }
        public bool IsCreated() { return created; }
        public void Release() { created = false; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            // Each call makes a new texture, whereas Unity hands out pooled temporary textures and
            // may reuse one released earlier.
            var rt = new RenderTexture(width, height, depthBuffer, format);
            rt.Create();
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }
    }

    public class Sprite : Object { public Bounds bounds; }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Light : Behaviour { public float intensity = 1f; }
    public class Cloth : Component { public bool enabled = true; }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 velocity;
        }

        Particle[] particles = new Particle[0];
        public bool isPlaying { get; private set; }
        public int particleCount { get { return particles.Length; } }

        /// <summary>
        /// Play and Stop only flip isPlaying and nothing is ever emitted, so particleCount stays 0
        /// until SetParticles fills the array, unlike Unity, where a playing system spawns
        /// particles.
        /// </summary>
        public void Play(bool withChildren = true) { foreach (var p in Family(withChildren)) p.isPlaying = true; }
        public void Stop(bool withChildren = true) { foreach (var p in Family(withChildren)) p.isPlaying = false; }
        ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Clear() { particles = new Particle[0]; }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, this.particles.Length);
            Array.Copy(this.particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = new Particle[size];
            Array.Copy(particles, this.particles, size);
        }
    }

    public static class Graphics
    {
        // Nothing is drawn; the destination counts as written.
        public static void Blit(Texture source, RenderTexture dest, Material mat = null, int pass = -1)
        {
            if (dest != null) dest.Create();
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        /// <summary>
        /// Gizmos draw nothing here; in Unity they show in the Scene view.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    // A plain rect: its anchored position is its local position, its size is sizeDelta, placed around the pivot.
    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }

    public static class RectTransformUtility
    {
        // With no camera the rect's world space is screen space (an overlay canvas); with one, its corners are projected.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            if (rect == null) return false;
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            var pts = corners.Select(c => cam != null ? (Vector2)cam.WorldToScreenPoint(c) : (Vector2)c).ToArray();
            float minX = pts.Min(p => p.x), maxX = pts.Max(p => p.x), minY = pts.Min(p => p.y), maxY = pts.Max(p => p.y);
            return screenPoint.x >= minX && screenPoint.x <= maxX && screenPoint.y >= minY && screenPoint.y <= maxY;
        }
    }
}
