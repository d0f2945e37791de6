// Part of the stand-in for Unity's UnityEngine math types: Gradient, GradientColorKey, GradientAlphaKey.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A color at a time (0 to 1) of a Gradient; its alpha is ignored (alpha has its own keys).</summary>
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    /// <summary>An alpha value at a time (0 to 1) of a Gradient.</summary>
    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    /// <summary>
    /// Color keys and alpha keys over time 0 to 1, blended linearly between neighbouring keys and held
    /// before the first key and after the last, as Unity's Gradient in Blend mode. A new gradient is opaque white.
    /// </summary>
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0F), new GradientColorKey(Color.white, 1F) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1F, 0F), new GradientAlphaKey(1F, 1F) };

        /// <summary>The color at the given time: RGB from the color keys, alpha from the alpha keys.</summary>
        public Color Evaluate(float time)
        {
            GradientColorKey[] c = colorKeys.OrderBy(k => k.time).ToArray();
            GradientAlphaKey[] a = alphaKeys.OrderBy(k => k.time).ToArray();
            Color rgb = c.Length == 0 ? Color.white : Blend(c.Select(k => k.time).ToArray(), time, (i, j, t) => Color.LerpUnclamped(c[i].color, c[j].color, t));
            float alpha = a.Length == 0 ? 1F : Blend(a.Select(k => k.time).ToArray(), time, (i, j, t) => a[i].alpha + (a[j].alpha - a[i].alpha) * t);
            return new Color(rgb.r, rgb.g, rgb.b, alpha);
        }

        /// <summary>Interpolates between the two keys around time, holding the first or last key outside them.</summary>
        private static T Blend<T>(float[] times, float time, Func<int, int, float, T> lerp)
        {
            int last = times.Length - 1;
            if (time <= times[0])
            {
                return lerp(0, 0, 0F);
            }
            for (int i = 1; i <= last; i++)
            {
                if (time <= times[i])
                {
                    float span = times[i] - times[i - 1];
                    return lerp(i - 1, i, span > 0F ? (time - times[i - 1]) / span : 1F);
                }
            }
            return lerp(last, last, 0F);
        }
    }
}
