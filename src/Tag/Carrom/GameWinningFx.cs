using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The win effect; SHOW_LEVEL_UP asks it to show the level up too.
    /// </summary>
    public class GameWinningFx : MonoBehaviour
    {
        public static bool SHOW_LEVEL_UP;
    }
}
