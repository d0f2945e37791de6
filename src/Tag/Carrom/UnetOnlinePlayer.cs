/*
 * UNet version of the online player: Awake links it to its lobby player's network data, and on
 * time-out only the local player sends a turn-over command.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class UnetOnlinePlayer : OnlinePlayer
    {
        public MyNetworkPlayer networkPlayer;

        private void Awake()
        {
            networkPlayerData = networkPlayer.lobbyPlayer.networkPlayerData;
            networkPlayerData.onlinePlayer = this;
        }

        public override void OnTimeOver()
        {
            // Non-local instances do nothing when their countdown ends.
            if (networkPlayer.isLocalPlayer)
                networkPlayer.CallCmdTurnOver();
        }
    }
}
