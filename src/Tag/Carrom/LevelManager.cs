using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Knows the level being played in the level mode; none while another mode is played.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        public static LevelManager Instance;

        [NonSerialized]
        public LevelData currentLevel;

        private void Awake()
        {
            Instance = this;
        }
    }

    [Serializable]
    public class LevelData
    {
        public int levelNumber;
    }
}
