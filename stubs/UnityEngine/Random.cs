// Stand-in for UnityEngine's Random: seeded pseudo-random numbers (Range, value, insideUnitSphere).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(12345);
        /// <summary>min inclusive, max exclusive (max when min == max).</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static float value => (float)rng.NextDouble();
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
