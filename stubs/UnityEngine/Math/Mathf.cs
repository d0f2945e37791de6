// Part of the stand-in for Unity's UnityEngine math types: Mathf.
using System;

namespace UnityEngine
{
    /// <summary>Float math helpers with Unity's formulas (clamped Lerp, banker's rounding, angles in degrees).</summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI * 2F / 360F;
        public const float Rad2Deg = 1F / Deg2Rad;

        /// <summary>The smallest positive float, as on platforms without flush-to-zero.</summary>
        public static readonly float Epsilon = float.Epsilon;

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        /// <summary>Rounds half to even, as Unity does (2.5 gives 2, 3.5 gives 4).</summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        /// <summary>1 for zero or positive, -1 for negative.</summary>
        public static float Sign(float f)
        {
            return f >= 0F ? 1F : -1F;
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                value = min;
            }
            else if (value > max)
            {
                value = max;
            }
            return value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                value = min;
            }
            else if (value > max)
            {
                value = max;
            }
            return value;
        }

        public static float Clamp01(float value)
        {
            if (value < 0F)
            {
                return 0F;
            }
            if (value > 1F)
            {
                return 1F;
            }
            return value;
        }

        public static float Max(float a, float b) => a > b ? a : b;

        public static int Max(int a, int b) => a > b ? a : b;

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        /// <summary>Goes from 0 up to length and back down as t grows.</summary>
        public static float PingPong(float t, float length)
        {
            float r = t % (length * 2);
            if (r < 0)
                r += length * 2;
            return length - Math.Abs(r - length);
        }

        public static float LerpUnclamped(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>Lerps between angles in degrees the short way round.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180)
            {
                delta -= 360;
            }
            return a + delta * Clamp01(t);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return current + Sign(target - current) * maxDelta;
        }

        /// <summary>Wraps t into [0, length].</summary>
        public static float Repeat(float t, float length)
        {
            return Clamp(t - Floor(t / length) * length, 0.0f, length);
        }

        /// <summary>Where value lies between a and b, clamped to [0, 1]; 0 when a equals b.</summary>
        public static float InverseLerp(float a, float b, float value)
        {
            if (a != b)
            {
                return Clamp01((value - a) / (b - a));
            }
            return 0.0f;
        }

        /// <summary>The shortest difference between two angles in degrees, in (-180, 180].</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360.0F);
            if (delta > 180.0F)
            {
                delta -= 360.0F;
            }
            return delta;
        }
    }
}
