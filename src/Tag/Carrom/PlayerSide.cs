using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// One side of the board, where a player sits and places the striker.
    /// </summary>
    public class PlayerSide : MonoBehaviour
    {
        [System.NonSerialized]
        public BasePlayer player;

        public void Init(BasePlayer player)
        {
            this.player = player;
        }
    }
}
