// Part of the stand-in for Unity's UnityEngine math types: Vector2.
using System;

namespace UnityEngine
{
    /// <summary>A 2D vector, as Unity's: a struct that converts to and from Vector3.</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>Drops z.</summary>
        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>Sets z to 0.</summary>
        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        /// <summary>Exact comparison, as Unity's Equals is.</summary>
        public override bool Equals(object other)
        {
            if (!(other is Vector2))
            {
                return false;
            }
            return Equals((Vector2)other);
        }

        public bool Equals(Vector2 other)
        {
            return x == other.x && y == other.y;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return MathFormat.Tuple("(", "F2", x, y);
        }
    }
}
