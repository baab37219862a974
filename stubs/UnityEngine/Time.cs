// Stand-in for UnityEngine's Time: simulated frame time advanced by EngineHost.Frame().
namespace UnityEngine
{
    public static class Time
    {
        static double t;   // summed in double so many small steps stay exact enough to print

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>Simulated too, so runs are repeatable.</summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt;
            t += dt;
            time = (float)t;
        }
        internal static void Reset() { t = 0; time = deltaTime = 0; frameCount = 0; }
    }
}
