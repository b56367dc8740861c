// Stand-in for the Unity engine: Time, advanced by a fixed step each frame so that runs are deterministic.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 0.02f;

        public static float time { get; private set; }
        public static float deltaTime { get { return Step; } }
        public static int frameCount { get; private set; }

        internal static void advance() { frameCount++; time = frameCount * Step; }

        internal static void reset() { frameCount = 0; time = 0; }
    }
}
