// Part of the stand-in for Unity's UnityEngine math types: AnimationCurve.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A curve of keyframes, evaluated as Unity does: cubic Hermite between neighbouring keys using
    /// the out tangent of the left key and the in tangent of the right key, held constant before the first
    /// key and after the last (Unity's default ClampForever wrap), 0 for a curve with no keys.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        /// <summary>The keys, sorted by time.</summary>
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        /// <summary>The value of the curve at the given time.</summary>
        public float Evaluate(float time)
        {
            int count = keys.Length;
            if (count == 0)
            {
                return 0F;
            }
            Keyframe first = keys[0];
            if (count == 1 || time <= first.time)
            {
                return first.value;
            }
            Keyframe last = keys[count - 1];
            if (time >= last.time)
            {
                return last.value;
            }

            // Finds the segment [lo, lo + 1] holding time: keys[lo].time <= time < keys[lo + 1].time.
            int lo = 0;
            int hi = count - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (keys[mid].time <= time)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            return HermiteInterpolate(time, keys[lo], keys[lo + 1]);
        }

        /// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0.0f, tangent),
                new Keyframe(timeEnd, valueEnd, tangent, 0.0f));
        }

        private static float HermiteInterpolate(float time, Keyframe lhs, Keyframe rhs)
        {
            float dx = rhs.time - lhs.time;
            if (dx <= 0F)
            {
                return lhs.value;
            }
            float m1 = lhs.outTangent;
            float m2 = rhs.inTangent;
            if (float.IsInfinity(m1) || float.IsInfinity(m2) || float.IsNaN(m1) || float.IsNaN(m2))
            {
                // A stepped (constant) segment keeps the left key's value.
                return lhs.value;
            }
            float t = (time - lhs.time) / dx;
            m1 *= dx;
            m2 *= dx;
            float t2 = t * t;
            float t3 = t2 * t;
            float a = 2 * t3 - 3 * t2 + 1;
            float b = t3 - 2 * t2 + t;
            float c = t3 - t2;
            float d = -2 * t3 + 3 * t2;
            return a * lhs.value + b * m1 + c * m2 + d * rhs.value;
        }
    }
}
