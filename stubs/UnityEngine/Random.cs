// Stand-in for the Unity engine: Random, seeded anew by Engine.Reset so that runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(1);

        internal static void reset() { generator = new System.Random(1); }

        public static int Range(int min, int max) { return generator.Next(min, max); }

        public static float value { get { return (float)generator.NextDouble(); } }
    }
}
