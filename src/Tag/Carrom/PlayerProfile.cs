using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Who sits in a seat: the name and picture shown for the player, and the striker they use.
    /// </summary>
    [Serializable]
    public class PlayerProfile
    {
        public string playerName;
        public Sprite sprite;
        public int strikerIndex;
    }
}
