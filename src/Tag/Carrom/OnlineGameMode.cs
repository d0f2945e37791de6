using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// A game against a player on another device. The players sit in the order they joined the
    /// room, the same on both devices. A match for a room (random, a friend's challenge or a
    /// private room; not Wi-Fi) costs its entry fee and pays its prize to the winner; experience
    /// comes with random matches; the game server is told when it starts and ends. A Wi-Fi match
    /// has no room.
    /// </summary>
    public class OnlineGameMode : BaseGameMode
    {
        /// <summary>Seconds the waiting popup shows before a match whose opponent left ends.</summary>
        public float waitForLeftPlayer = 5f;

        public OnlineGameMode()
        {
            gameMode = GameMode.ONLINE;
        }

        /// <summary>A player with a view owned by the seat's actor, set before it wakes.</summary>
        protected override BasePlayer GeneratePlayer(int index)
        {
            BasePlayer prefab = System.Array.Find(PlayerManager.Instance.prefabPlayers, p => p.type == PlayerType.ONLINE);
            prefab.gameObject.SetActive(false);
            PunOnlinePlayer player = (PunOnlinePlayer)Object.Instantiate(prefab);
            prefab.gameObject.SetActive(true);
            player.photonView.ViewID = NetworkManager.Instance.playersData[index].networkID * 1000 + 1;
            player.gameObject.SetActive(true);
            return player;
        }

        protected override int GetLocalSeat()
        {
            return NetworkManager.Instance.playersData.FindIndex(p => p.isLocal);
        }

        protected override PlayerProfile GetProfile(int index)
        {
            return NetworkManager.Instance.playersData[index].profile;
        }

        public override void OnGameStart(CarromGame carromGame)
        {
            RoomDataModel room = GameManager.Instance.roomDetail;
            if (GameManager.Instance.matchMode != MatchMode.NONE)
                DataManager.Instance.playerData.AddCoin(-room.entryCoins, false);
            DataManager.Instance.playerData.userData.statistics.onlineGamesStatistics.OnGameStart(carromGame);
            if (GameManager.Instance.matchMode != MatchMode.NONE)
                SocketManager.Instance.OnGameStart();
        }

        public override void OnGameOver(CarromGame carromGame, PlayerTeam winner)
        {
            bool isWin = winner == myTeam;
            RoomDataModel room = GameManager.Instance.roomDetail;
            DataManager.Instance.playerData.userData.statistics.onlineGamesStatistics.OnGameEnd(carromGame, isWin);
            if (isWin && GameManager.Instance.matchMode != MatchMode.NONE)
                DataManager.Instance.playerData.AddCoin(room.winCoins, false);
            if (GameManager.Instance.matchMode != MatchMode.NONE)
            {
                DataManager.Instance.AddExperience(isWin ? room.winXp : room.lossXp);
                SocketManager.Instance.OnGameComplete(isWin);
            }
            GameManager.Instance.matchMode = MatchMode.NONE;
            NetworkManager.Instance.network.OnBackToHome();
        }

        /// <summary>The other player left: the waiting popup shows, then the match ends for the one left.</summary>
        public void OnOpponentLeft()
        {
            BaseCarromGame game = GameManager.Instance.currentCarromGame;
            if (game.isGameOver || players.Count == 0)
                return;
            OnlinePlayer opponent = (OnlinePlayer)players.Find(p => p.team != myTeam);
            opponent.CheckForShowWaitingForPlayer();
            game.StartCoroutine(EndAfterWaiting(game));
        }

        private IEnumerator EndAfterWaiting(BaseCarromGame game)
        {
            yield return new WaitForSeconds(waitForLeftPlayer);
            game.EndGame(myTeam);
        }
    }
}
