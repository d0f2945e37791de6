// Part of the stand-in for Unity's UnityEngine math types: Random.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's global random generator: xorshift128 with a seedable state. InitState(seed) makes the
    /// sequence repeatable; without it the seed is chosen at start-up, as in Unity.
    /// </summary>
    public static class Random
    {
        private static uint s_X;
        private static uint s_Y;
        private static uint s_Z;
        private static uint s_W;

        static Random()
        {
            InitState(System.Random.Shared.Next());
        }

        /// <summary>Seeds the generator; the same seed gives the same sequence.</summary>
        public static void InitState(int seed)
        {
            s_X = (uint)seed;
            s_Y = s_X * 1812433253U + 1U;
            s_Z = s_Y * 1812433253U + 1U;
            s_W = s_Z * 1812433253U + 1U;
        }

        /// <summary>A float from 0 to 1, both ends included.</summary>
        public static float value
        {
            get { return NextFloat(); }
        }

        /// <summary>A float from min to max, both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = NextFloat();
            return minInclusive * t + (1.0F - t) * maxInclusive;
        }

        /// <summary>
        /// An int from min up to but not including max; min itself when they are equal. When min is above
        /// max the result lies in (max, min], as in Unity.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                uint dif = (uint)(maxExclusive - minInclusive);
                return (int)(minInclusive + (long)(NextUInt() % dif));
            }
            if (minInclusive > maxExclusive)
            {
                uint dif = (uint)(minInclusive - maxExclusive);
                return (int)(minInclusive - (long)(NextUInt() % dif));
            }
            return minInclusive;
        }

        private static uint NextUInt()
        {
            uint t = s_X ^ (s_X << 11);
            s_X = s_Y;
            s_Y = s_Z;
            s_Z = s_W;
            s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
            return s_W;
        }

        private static float NextFloat()
        {
            return (NextUInt() & 0x007FFFFFU) * (1.0F / 8388607.0F);
        }
    }
}
