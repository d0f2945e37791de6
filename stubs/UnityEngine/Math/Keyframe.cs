// Part of the stand-in for Unity's UnityEngine math types: Keyframe.
using System;

namespace UnityEngine
{
    /// <summary>A key of an AnimationCurve: a value at a time, with the slopes coming in and going out.</summary>
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        /// <summary>The slope arriving at this key (value per unit of time); infinity makes the segment stepped.</summary>
        public float inTangent;
        /// <summary>The slope leaving this key (value per unit of time); infinity makes the segment stepped.</summary>
        public float outTangent;

        /// <summary>A key with flat (zero) tangents.</summary>
        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }
}
