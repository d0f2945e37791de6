using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Photon.Pun;

namespace Tag.Carrom
{
    /// <summary>
    /// The shot in an online game. Only the shooter's client plays it out: once the pieces rest
    /// it sends what was pocketed, in units, then tells every client the shot is done. The other
    /// client waits for the result, applies it and ends the turn the same way.
    /// </summary>
    public class PunStrikerPowerAction : StrikerPowerAction
    {
        /// <summary>How many characters of the result go in one unit.</summary>
        public int unitLength = 200;

        private readonly List<ReceivedNetworkShotUnit> receivedUnits = new List<ReceivedNetworkShotUnit>();

        private PunOnlinePlayer Player => (PunOnlinePlayer)actionHandler.player;

        public override void OnHit()
        {
            if (Player.photonView.IsMine)
            {
                base.OnHit();
                return;
            }
            isHited = true;
            Player.StopTimer();
            Player.HitStriker(power);
            Player.CheckForShowWaitingForPlayer();
        }

        protected override void OnPiecesRest()
        {
            BaseCarromGame game = GameManager.Instance.currentCarromGame;
            ShotResult result = new ShotResult
            {
                coins = game.pocketedCoins.Select(c => Carrom.Instance.allCoins.IndexOf(c)).ToArray(),
                isStrikerPocketed = game.isStrikerPocketed
            };
            base.OnPiecesRest();
            string data = JsonConvert.SerializeObject(result);
            for (int i = 0, index = 0; i < data.Length; i += unitLength, index++)
            {
                string unit = data.Substring(i, System.Math.Min(unitLength, data.Length - i));
                Player.photonView.RPC("NetworkShotUnit", RpcTarget.Others, index, unit, i + unitLength >= data.Length);
            }
            Player.photonView.RPC("OnSimulationDone", RpcTarget.AllViaServer);
        }

        public void OnNetworkShotUnitReceive(ReceivedNetworkShotUnit unit)
        {
            receivedUnits.Add(unit);
            if (!unit.isLast)
                return;
            string data = string.Concat(receivedUnits.OrderBy(u => u.index).Select(u => u.data));
            receivedUnits.Clear();
            ShotResult result = JsonConvert.DeserializeObject<ShotResult>(data);
            BaseCarromGame game = GameManager.Instance.currentCarromGame;
            foreach (int index in result.coins)
                game.OnCoinPocketed(Carrom.Instance.allCoins[index]);
            if (result.isStrikerPocketed)
                game.OnStrikerPocketed();
            Player.TurnOver();
        }

        private class ShotResult
        {
            public int[] coins;
            public bool isStrikerPocketed;
        }
    }
}
