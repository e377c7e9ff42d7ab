// Stand-in for Unity's UnityEngine.Time: frame time, advanced by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static double realtimeSinceStartupAsDouble { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float unscaled)
        {
            frameCount++;
            unscaledDeltaTime = unscaled;
            realtimeSinceStartupAsDouble += unscaled;
            realtimeSinceStartup = (float)realtimeSinceStartupAsDouble;
            deltaTime = unscaled;
            // As in Unity, the float times are read from the double clock, so long runs don't drift.
            time = unscaledTime = realtimeSinceStartup;
        }
    }
}
