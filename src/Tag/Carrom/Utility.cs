using Newtonsoft.Json;

namespace Tag.Carrom
{
    public static class Utility
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>Whether a screen height lies between the two fractions of the screen, from the bottom.</summary>
        public static bool IsScreenPosYInRange(float y, float min, float max)
        {
            float fraction = y / UnityEngine.Screen.height;
            return fraction >= min && fraction <= max;
        }

        /// <summary>The mask holding the given layers.</summary>
        public static UnityEngine.LayerMask LayerNumbersToMask(int[] layers)
        {
            int mask = 0;
            foreach (int layer in layers)
                mask |= 1 << layer;
            return new UnityEngine.LayerMask { value = mask };
        }
    }
}
