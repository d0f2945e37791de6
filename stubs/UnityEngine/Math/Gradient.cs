// Part of the stand-in for Unity's UnityEngine math types: Gradient, GradientColorKey, GradientAlphaKey.
using System;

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
        private GradientColorKey[] m_ColorKeys;
        private GradientAlphaKey[] m_AlphaKeys;

        public Gradient()
        {
            m_ColorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0F), new GradientColorKey(Color.white, 1F) };
            m_AlphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1F, 0F), new GradientAlphaKey(1F, 1F) };
        }

        /// <summary>A copy of the color keys, sorted by time.</summary>
        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])m_ColorKeys.Clone(); }
            set { m_ColorKeys = SortedColorKeys(value); }
        }

        /// <summary>A copy of the alpha keys, sorted by time.</summary>
        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
            set { m_AlphaKeys = SortedAlphaKeys(value); }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            m_ColorKeys = SortedColorKeys(colorKeys);
            m_AlphaKeys = SortedAlphaKeys(alphaKeys);
        }

        /// <summary>The color at the given time: RGB from the color keys, alpha from the alpha keys.</summary>
        public Color Evaluate(float time)
        {
            Color rgb = EvaluateColor(time);
            return new Color(rgb.r, rgb.g, rgb.b, EvaluateAlpha(time));
        }

        private Color EvaluateColor(float time)
        {
            int count = m_ColorKeys.Length;
            if (count == 0)
            {
                return Color.white;
            }
            if (time <= m_ColorKeys[0].time)
            {
                return m_ColorKeys[0].color;
            }
            for (int i = 1; i < count; i++)
            {
                GradientColorKey right = m_ColorKeys[i];
                if (time <= right.time)
                {
                    GradientColorKey left = m_ColorKeys[i - 1];
                    float span = right.time - left.time;
                    float t = span > 0F ? (time - left.time) / span : 1F;
                    return Color.LerpUnclamped(left.color, right.color, t);
                }
            }
            return m_ColorKeys[count - 1].color;
        }

        private float EvaluateAlpha(float time)
        {
            int count = m_AlphaKeys.Length;
            if (count == 0)
            {
                return 1F;
            }
            if (time <= m_AlphaKeys[0].time)
            {
                return m_AlphaKeys[0].alpha;
            }
            for (int i = 1; i < count; i++)
            {
                GradientAlphaKey right = m_AlphaKeys[i];
                if (time <= right.time)
                {
                    GradientAlphaKey left = m_AlphaKeys[i - 1];
                    float span = right.time - left.time;
                    float t = span > 0F ? (time - left.time) / span : 1F;
                    return left.alpha + (right.alpha - left.alpha) * t;
                }
            }
            return m_AlphaKeys[count - 1].alpha;
        }

        private static GradientColorKey[] SortedColorKeys(GradientColorKey[] keys)
        {
            GradientColorKey[] copy = keys == null ? new GradientColorKey[0] : (GradientColorKey[])keys.Clone();
            // Insertion sort: stable, and there are only a few keys.
            for (int i = 1; i < copy.Length; i++)
            {
                GradientColorKey key = copy[i];
                int j = i - 1;
                while (j >= 0 && copy[j].time > key.time)
                {
                    copy[j + 1] = copy[j];
                    j--;
                }
                copy[j + 1] = key;
            }
            return copy;
        }

        private static GradientAlphaKey[] SortedAlphaKeys(GradientAlphaKey[] keys)
        {
            GradientAlphaKey[] copy = keys == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])keys.Clone();
            for (int i = 1; i < copy.Length; i++)
            {
                GradientAlphaKey key = copy[i];
                int j = i - 1;
                while (j >= 0 && copy[j].time > key.time)
                {
                    copy[j + 1] = copy[j];
                    j--;
                }
                copy[j + 1] = key;
            }
            return copy;
        }
    }
}
