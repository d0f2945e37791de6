// Part of the stand-in for Unity's UnityEngine math types: Color.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>An RGBA color with float channels, usually 0 to 1, with Unity's named colors and operators.</summary>
    [Serializable]
    public struct Color : IEquatable<Color>, IFormattable
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>An opaque color (alpha 1).</summary>
        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1.0F;
        }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return r;
                    case 1:
                        return g;
                    case 2:
                        return b;
                    case 3:
                        return a;
                    default:
                        throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        r = value;
                        break;
                    case 1:
                        g = value;
                        break;
                    case 2:
                        b = value;
                        break;
                    case 3:
                        a = value;
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
                }
            }
        }

        public static Color red
        {
            get { return new Color(1F, 0F, 0F, 1F); }
        }

        public static Color green
        {
            get { return new Color(0F, 1F, 0F, 1F); }
        }

        public static Color blue
        {
            get { return new Color(0F, 0F, 1F, 1F); }
        }

        public static Color white
        {
            get { return new Color(1F, 1F, 1F, 1F); }
        }

        public static Color black
        {
            get { return new Color(0F, 0F, 0F, 1F); }
        }

        /// <summary>Unity's yellow, (1, 0.92, 0.016, 1).</summary>
        public static Color yellow
        {
            get { return new Color(1F, 235F / 255F, 4F / 255F, 1F); }
        }

        public static Color cyan
        {
            get { return new Color(0F, 1F, 1F, 1F); }
        }

        public static Color magenta
        {
            get { return new Color(1F, 0F, 1F, 1F); }
        }

        public static Color gray
        {
            get { return new Color(.5F, .5F, .5F, 1F); }
        }

        public static Color grey
        {
            get { return new Color(.5F, .5F, .5F, 1F); }
        }

        public static Color clear
        {
            get { return new Color(0F, 0F, 0F, 0F); }
        }

        /// <summary>Interpolates each channel, t clamped to [0, 1].</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return LerpUnclamped(a, b, t);
        }

        public static Color LerpUnclamped(Color a, Color b, float t)
        {
            return new Color(
                a.r + (b.r - a.r) * t,
                a.g + (b.g - a.g) * t,
                a.b + (b.b - a.b) * t,
                a.a + (b.a - a.a) * t);
        }

        public static Color operator +(Color a, Color b)
        {
            return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        }

        public static Color operator -(Color a, Color b)
        {
            return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);
        }

        public static Color operator *(Color a, Color b)
        {
            return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
        }

        public static Color operator *(Color a, float b)
        {
            return new Color(a.r * b, a.g * b, a.b * b, a.a * b);
        }

        public static Color operator *(float b, Color a)
        {
            return new Color(a.r * b, a.g * b, a.b * b, a.a * b);
        }

        public static Color operator /(Color a, float b)
        {
            return new Color(a.r / b, a.g / b, a.b / b, a.a / b);
        }

        /// <summary>True when the colors differ by less than 1e-5 (as 4D vectors), as in Unity.</summary>
        public static bool operator ==(Color lhs, Color rhs)
        {
            float dr = lhs.r - rhs.r;
            float dg = lhs.g - rhs.g;
            float db = lhs.b - rhs.b;
            float da = lhs.a - rhs.a;
            float sqrMag = dr * dr + dg * dg + db * db + da * da;
            return sqrMag < Vector3.kEpsilon * Vector3.kEpsilon;
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>Exact comparison, as Unity's Equals is.</summary>
        public override bool Equals(object other)
        {
            if (!(other is Color))
            {
                return false;
            }
            return Equals((Color)other);
        }

        public bool Equals(Color other)
        {
            return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
        }

        public override int GetHashCode()
        {
            return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>Formats as "RGBA(r, g, b, a)" with three decimals by default, as Unity does.</summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format))
            {
                format = "F3";
            }
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            }
            return string.Format("RGBA({0}, {1}, {2}, {3})", MathFormat.Format(r, format, formatProvider), MathFormat.Format(g, format, formatProvider), MathFormat.Format(b, format, formatProvider), MathFormat.Format(a, format, formatProvider));
        }
    }
}
