// Part of the stand-in for Unity's UnityEngine math types: number formatting shared by their ToString methods.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Formats floats as Unity's Mono runtime does, which prints a value that rounds to zero without a minus sign.</summary>
    internal static class MathFormat
    {
        /// <summary>The values in the invariant culture, e.g. "(1.00, 2.00)" after the prefix "(".</summary>
        public static string Tuple(string prefix, string format, params float[] values)
        {
            return prefix + string.Join(", ", Array.ConvertAll(values, v => Format(v, format))) + ")";
        }

        public static string Format(float value, string format)
        {
            string s = value.ToString(format, CultureInfo.InvariantCulture);
            // .NET Core prints -0.0000001 with "F2" as "-0.00"; Mono (Unity) prints "0.00".
            if (s.Length > 1 && s[0] == '-' && s.IndexOf('0') >= 0 && s.IndexOfAny(NonZeroDigits) < 0)
            {
                return s.Substring(1);
            }
            return s;
        }

        private static readonly char[] NonZeroDigits = { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
    }
}
