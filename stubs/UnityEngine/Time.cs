// Stands in for UnityEngine.Time: clocks that advance only through EngineLoop frames.
namespace UnityEngine
{
    public static class Time
    {
        static float scaledDelta, levelLoadTime;
        internal static bool inFixed;
        public static float time { get; private set; }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            scaledDelta = dt * timeScale;
            time += scaledDelta;
            unscaledTime += dt;
            // This advances by the frame's dt, not by wall-clock time as in Unity.
            realtimeSinceStartup += dt;
        }
        internal static void BeginFixed() { fixedTime += fixedDeltaTime; inFixed = true; }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void Reset()
        {
            time = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = scaledDelta = levelLoadTime = 0f;
            frameCount = 0; fixedDeltaTime = 0.02f; timeScale = 1f; inFixed = false;
        }
    }
}
