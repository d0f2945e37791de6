// Part of the stand-in for Unity's UnityEngine math types: AnimationCurve.
using System;
using System.Collections.Generic;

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
        private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>A copy of the keys, sorted by time; setting replaces all keys (they are sorted by time).</summary>
        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set
            {
                m_Keys = new List<Keyframe>();
                if (value != null)
                {
                    m_Keys.AddRange(value);
                }
                SortKeys();
            }
        }

        public int length
        {
            get { return m_Keys.Count; }
        }

        public Keyframe this[int index]
        {
            get { return m_Keys[index]; }
        }

        /// <summary>The value of the curve at the given time.</summary>
        public float Evaluate(float time)
        {
            int count = m_Keys.Count;
            if (count == 0)
            {
                return 0F;
            }
            Keyframe first = m_Keys[0];
            if (count == 1 || time <= first.time)
            {
                return first.value;
            }
            Keyframe last = m_Keys[count - 1];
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
                if (m_Keys[mid].time <= time)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            return HermiteInterpolate(time, m_Keys[lo], m_Keys[lo + 1]);
        }

        /// <summary>Adds a key with smooth tangents (the slope through its neighbours); returns its index, or -1 when a key already has that time.</summary>
        public int AddKey(float time, float value)
        {
            int index = AddKey(new Keyframe(time, value));
            if (index != -1)
            {
                SmoothTangents(index);
            }
            return index;
        }

        /// <summary>Adds a key as given; returns its index, or -1 when a key already has that time.</summary>
        public int AddKey(Keyframe key)
        {
            int index = 0;
            while (index < m_Keys.Count && m_Keys[index].time < key.time)
            {
                index++;
            }
            if (index < m_Keys.Count && m_Keys[index].time == key.time)
            {
                return -1;
            }
            m_Keys.Insert(index, key);
            return index;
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

        /// <summary>An S-curve from (timeStart, valueStart) to (timeEnd, valueEnd) with flat ends.</summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0.0f, 0.0f),
                new Keyframe(timeEnd, valueEnd, 0.0f, 0.0f));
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

        // Gives the key at index the slope of the line through its neighbours (Unity's smooth tangents).
        private void SmoothTangents(int index)
        {
            int count = m_Keys.Count;
            if (count < 2)
            {
                return;
            }
            Keyframe key = m_Keys[index];
            float slope;
            if (index == 0)
            {
                slope = SafeSlope(m_Keys[0], m_Keys[1]);
            }
            else if (index == count - 1)
            {
                slope = SafeSlope(m_Keys[index - 1], m_Keys[index]);
            }
            else
            {
                float m1 = SafeSlope(m_Keys[index - 1], key);
                float m2 = SafeSlope(key, m_Keys[index + 1]);
                slope = 0.5F * m1 + 0.5F * m2;
            }
            key.inTangent = slope;
            key.outTangent = slope;
            m_Keys[index] = key;
        }

        private static float SafeSlope(Keyframe from, Keyframe to)
        {
            float dx = to.time - from.time;
            if (dx == 0F)
            {
                return 0F;
            }
            return (to.value - from.value) / dx;
        }

        private void SortKeys()
        {
            // A stable sort, so keys given in order stay in order.
            List<Keyframe> sorted = new List<Keyframe>(m_Keys.Count);
            foreach (Keyframe key in m_Keys)
            {
                int index = sorted.Count;
                while (index > 0 && sorted[index - 1].time > key.time)
                {
                    index--;
                }
                sorted.Insert(index, key);
            }
            m_Keys = sorted;
        }
    }
}
