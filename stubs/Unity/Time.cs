// Stand-in for UnityEngine.Time (engine stand-in, see README): a fixed step per frame, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        static double s_RealTime;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime
        {
            get { return Engine.FrameTime * timeScale; }
        }

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float realtimeSinceStartup
        {
            // Grows by the fixed frame step in Advance, not by wall-clock time as in Unity.
            get { return (float)s_RealTime; }
        }

        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            s_Time += (double)Engine.FrameTime * timeScale;
            s_RealTime += Engine.FrameTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            s_Time = 0;
            s_RealTime = 0;
            timeScale = 1f;
        }
    }
}
