// Part of the stand-in for Unity's UnityEngine math types: Rect.
using System;

namespace UnityEngine
{
    /// <summary>A 2D rectangle given by its corner (x, y) and its size, as Unity's Rect.</summary>
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>Formats as "(x:0.00, y:0.00, width:0.00, height:0.00)", as Unity does.</summary>
        public override string ToString()
        {
            return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", MathFormat.Format(x, "F2"), MathFormat.Format(y, "F2"), MathFormat.Format(width, "F2"), MathFormat.Format(height, "F2"));
        }
    }
}
