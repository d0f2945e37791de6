/*
 * Holds the theme list and the selected index, exposing the chosen ThemeConfig as CurrentTheme.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class ThemeManager : MonoBehaviour
    {
        public static ThemeManager Instance;

        public ThemeConfig[] themes;

        public int currentThemeIndex;

        public ThemeConfig CurrentTheme => themes[currentThemeIndex];

        private void Awake()
        {
            Instance = this;
            ApplyTheme(currentThemeIndex);
        }

        /// <summary>
        /// Stores the index unchecked, so CurrentTheme throws IndexOutOfRangeException if the index
        /// falls outside themes.
        /// </summary>
        internal void ApplyTheme(int index)
        {
            currentThemeIndex = index;
        }
    }
}
