// Stand-in for Photon's realtime types (Photon.Realtime): the players and room of the Photon stand-in,
// and the callbacks it raises.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Reading a missing key throws here, as in Dictionary; Photon's Hashtable indexer gives null
    /// instead.
    /// </summary>
    public class Hashtable : Dictionary<object, object>
    {
    }
}

namespace Photon.Realtime
{
    public class Player
    {
        public int ActorNumber;
        public string NickName;
        public bool IsLocal;
    }

    public class Room
    {
        public string Name;
        public int MaxPlayers;
        public readonly Dictionary<int, Player> Players = new Dictionary<int, Player>();

        public int PlayerCount => Players.Count;
    }

    public class RoomOptions
    {
        /// <summary>
        /// This stub defaults to two players; Photon's default is 0, which sets no limit.
        /// </summary>
        public byte MaxPlayers = 2;
        public bool IsVisible = true;
        public ExitGames.Client.Photon.Hashtable CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
    }

    public enum DisconnectCause
    {
        None,
        ExceptionOnConnect,
        DisconnectByClientLogic
    }

    public interface IConnectionCallbacks
    {
        void OnConnectedToMaster();

        void OnDisconnected(DisconnectCause cause);
    }

    public interface IMatchmakingCallbacks
    {
        void OnJoinedRoom();

        void OnJoinRoomFailed(short returnCode, string message);

        void OnJoinRandomFailed(short returnCode, string message);

        void OnCreateRoomFailed(short returnCode, string message);

        void OnLeftRoom();
    }

    public interface IInRoomCallbacks
    {
        void OnPlayerEnteredRoom(Player newPlayer);

        void OnPlayerLeftRoom(Player otherPlayer);
    }
}
