using System;

namespace Tag.Carrom
{
    /// <summary>A player of an online game: its network id, whether it is on this device, its profile.</summary>
    [Serializable]
    public class NetworkPlayerData
    {
        public int networkID;
        public bool isLocal;
        public PlayerProfile profile;
        [NonSerialized]
        public OnlinePlayer onlinePlayer;
    }
}
