// Stand-in for UnityEngine.Mathf and Random (engine stand-in, see README); Random uses a fixed seed so runs repeat.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }

        public static int Min(int a, int b)
        {
            return a < b ? a : b;
        }

        public static float Atan(float f)
        {
            return (float)Math.Atan(f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random(20160101);

        // A new start of the app draws the same numbers again.
        internal static void Reset()
        {
            generator = new System.Random(20160101);
        }

        // Upper bound excluded, as in Unity; an empty range returns min.
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        // Both bounds included, as in Unity.
        public static float Range(float min, float max)
        {
            return min + (float)(generator.NextDouble() * (max - min));
        }
    }
}
