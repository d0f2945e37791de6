// Part of the stand-in for Unity's UnityEngine math types: Keyframe.
using System;

namespace UnityEngine
{
    /// <summary>A key of an AnimationCurve: a value at a time, with the slopes coming in and going out.</summary>
    [Serializable]
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        /// <summary>A key with flat (zero) tangents.</summary>
        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = 0;
            m_OutTangent = 0;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>The slope arriving at this key (value per unit of time); infinity makes the segment stepped.</summary>
        public float inTangent
        {
            get { return m_InTangent; }
            set { m_InTangent = value; }
        }

        /// <summary>The slope leaving this key (value per unit of time); infinity makes the segment stepped.</summary>
        public float outTangent
        {
            get { return m_OutTangent; }
            set { m_OutTangent = value; }
        }
    }
}
