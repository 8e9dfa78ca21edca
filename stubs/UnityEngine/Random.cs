// Stand-in for the Unity engine: Random, the engine's random numbers (not the real engine).
namespace UnityEngine
{
    public sealed class Random
    {
        private static readonly System.Random s_random = new System.Random();

        // 0..1
        public static float value
        {
            get
            {
                lock (s_random) { return (float)s_random.NextDouble(); }
            }
        }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // The upper end is excluded; min when the range is empty.
        public static int Range(int min, int max)
        {
            if (min == max) { return min; }
            long span = (long)max - min;
            long offset;
            lock (s_random) { offset = (long)(s_random.NextDouble() * System.Math.Abs(span)); }
            return span > 0 ? (int)(min + offset) : (int)(min - offset);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) { return v; }
                }
            }
        }
    }
}
