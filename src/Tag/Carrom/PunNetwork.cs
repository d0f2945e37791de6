using System;
using System.Collections;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Matchmaking over Photon: rooms of two. A Wi-Fi host makes an open room and a Wi-Fi join
    /// takes any; a match for a game room joins an open room for the same game room or makes one;
    /// a challenge's or a private room is hidden and goes by its name (NetworkManager's private
    /// room code). Once both players are in, the opponent shows and the match starts on both
    /// devices.
    /// </summary>
    public class PunNetwork : BaseNetwork, IConnectionCallbacks, IMatchmakingCallbacks, IInRoomCallbacks
    {
        /// <summary>Seconds the found opponent shows before the match starts.</summary>
        public float startDelay = 3f;

        private Action onConnected;
        private ExitGames.Client.Photon.Hashtable roomToCreate;
        private bool isInGame;

        private void Awake()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        private void OnDestroy()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public override void OnCreateGame(string roomName, Action<bool> onEnterToLobby)
        {
            base.OnCreateGame(roomName, onEnterToLobby);
            Connect(() => PhotonNetwork.CreateRoom(roomName, new RoomOptions { CustomRoomProperties = WifiRoom() }));
        }

        public override void OnJoinGame(Action<bool> onEnterToLobby)
        {
            base.OnJoinGame(onEnterToLobby);
            Connect(() => PhotonNetwork.JoinRandomRoom(WifiRoom(), 2));
        }

        public override void CreateOrJoinGame(Action<bool> onEnterToLobby)
        {
            base.CreateOrJoinGame(onEnterToLobby);
            ExitGames.Client.Photon.Hashtable room = new ExitGames.Client.Photon.Hashtable { { "room", GameManager.Instance.roomDetail.name } };
            roomToCreate = room;
            Connect(() => PhotonNetwork.JoinRandomRoom(room, 2));
        }

        /// <summary>The room of a challenge: named after the challenger, so the friend who accepts finds it.</summary>
        public static string FriendlyRoomName(string challengerFacebookId)
        {
            return "friendly-" + challengerFacebookId;
        }

        public override void CreateGameForPlayWithFriend(Action<bool> onEnterToLobby)
        {
            base.CreateGameForPlayWithFriend(onEnterToLobby);
            NetworkManager.Instance.privateRoomCode = FriendlyRoomName(DataManager.Instance.playerData.facebookId);
            Connect(CreatePrivateRoom);
        }

        public override void JoinGameForPlayWithFriend(Action<bool> onEnterToLobby)
        {
            base.JoinGameForPlayWithFriend(onEnterToLobby);
            Connect(() => PhotonNetwork.JoinRoom(NetworkManager.Instance.privateRoomCode));
        }

        /// <summary>A new room whose name the game server keeps under a code for the friend who joins.</summary>
        public override void CreateGameForPrivateRoom(Action<bool> onEnterToLobby)
        {
            base.CreateGameForPrivateRoom(onEnterToLobby);
            NetworkManager.Instance.privateRoomCode = Guid.NewGuid().ToString("N");
            Connect(CreatePrivateRoom);
        }

        public override void JoinGameForPrivateRoom(Action<bool> onEnterToLobby)
        {
            base.JoinGameForPrivateRoom(onEnterToLobby);
            Connect(() => PhotonNetwork.JoinRoom(NetworkManager.Instance.privateRoomCode));
        }

        public override void OnBackWhileFinding()
        {
            base.OnBackWhileFinding();
            StopAllCoroutines();
            onConnected = null;
            PhotonNetwork.LeaveRoom();
        }

        public override void OnBackToHome()
        {
            isInGame = false;
            PhotonNetwork.LeaveRoom();
        }

        /// <summary>Both players are in: this device's list of them, and the opponent shown on the finding view if it is up.</summary>
        public override void OnReadyToLoadGameplayScene()
        {
            NetworkManager.Instance.playersData.Clear();
            foreach (Player player in PhotonNetwork.PlayerList)
            {
                NetworkManager.Instance.playersData.Add(new NetworkPlayerData
                {
                    networkID = player.ActorNumber,
                    isLocal = player.IsLocal,
                    profile = new PlayerProfile { playerName = player.NickName, sprite = DataManager.Instance.avatarDefaultSprite }
                });
            }
            if (UIManager.Instance.findingOppoentView.gameObject.activeInHierarchy)
                UIManager.Instance.wifiHostOrJoinView.OnReadyToLoadGameplayScene();
        }

        public override void OnReadyToStartGame()
        {
            isInGame = true;
            isJoining = false;
            GameManager.Instance.StartOnlineGame();
        }

        private void Connect(Action then)
        {
            PhotonNetwork.NickName = DataManager.Instance.playerData.playerName;
            if (PhotonNetwork.IsConnected)
            {
                then();
                return;
            }
            onConnected = then;
            if (!PhotonNetwork.ConnectUsingSettings())
                Fail("Unable to connect");
        }

        private void CreatePrivateRoom()
        {
            PhotonNetwork.CreateRoom(NetworkManager.Instance.privateRoomCode, new RoomOptions { IsVisible = false });
        }

        private static ExitGames.Client.Photon.Hashtable WifiRoom()
        {
            return new ExitGames.Client.Photon.Hashtable { { "mode", "wifi" } };
        }

        private void Fail(string error)
        {
            lastError = error;
            roomToCreate = null;
            RaiseOnEnterToLobby(false);
        }

        private void CheckForBothPlayers()
        {
            if (!isInGame && PhotonNetwork.CurrentRoom.PlayerCount == PhotonNetwork.CurrentRoom.MaxPlayers)
                StartCoroutine(DoStartGame());
        }

        private IEnumerator DoStartGame()
        {
            OnReadyToLoadGameplayScene();
            yield return new WaitForSeconds(startDelay);
            OnReadyToStartGame();
        }

        #region Photon Callbacks
        public void OnConnectedToMaster()
        {
            Action then = onConnected;
            onConnected = null;
            if (then != null)
                then();
        }

        public void OnDisconnected(DisconnectCause cause)
        {
            if (isInGame)
                GameManager.Instance.onlineGameMode.OnOpponentLeft();
            else if (isJoining)
                Fail("Unable to connect");
        }

        public void OnJoinedRoom()
        {
            roomToCreate = null;
            RaiseOnEnterToLobby(true);
            CheckForBothPlayers();
        }

        public void OnJoinRandomFailed(short returnCode, string message)
        {
            // A match for a game room makes its own room when none is open.
            if (roomToCreate != null)
                PhotonNetwork.CreateRoom(Guid.NewGuid().ToString("N"), new RoomOptions { CustomRoomProperties = roomToCreate });
            else
                Fail(message);
        }

        public void OnJoinRoomFailed(short returnCode, string message)
        {
            Fail(message);
        }

        public void OnCreateRoomFailed(short returnCode, string message)
        {
            Fail(message);
        }

        public void OnLeftRoom()
        {
        }

        public void OnPlayerEnteredRoom(Player newPlayer)
        {
            CheckForBothPlayers();
        }

        public void OnPlayerLeftRoom(Player otherPlayer)
        {
            if (isInGame)
                GameManager.Instance.onlineGameMode.OnOpponentLeft();
        }
        #endregion
    }
}
