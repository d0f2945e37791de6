using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Holds the network an online game is played over (Photon, unless set otherwise), and the
    /// players of that game.
    /// </summary>
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Instance;

        public BaseNetwork network;
        public BaseNetwork punNetwork;
        public string privateRoomCode;
        public List<NetworkPlayerData> playersData = new List<NetworkPlayerData>();

        private void Awake()
        {
            Instance = this;
            if (network == null)
                network = punNetwork;
        }

        public void SetNetwork(BaseNetwork network)
        {
            this.network = network;
            network.OnNetworkSet();
        }

        /// <summary>The profile of the first player who is not on this device; null alone.</summary>
        public PlayerProfile GetOpponentPlayerData()
        {
            NetworkPlayerData opponent = playersData.Find(x => !x.isLocal);
            return opponent == null ? null : opponent.profile;
        }
    }
}
