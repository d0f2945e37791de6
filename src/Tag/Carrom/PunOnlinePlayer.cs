/*
 * Photon version of the online player. Awake links it to its NetworkPlayerData by the PhotonView
 * owner's actor number. Emojis, aim mode and slingshot pose are sent to the other clients by RPC.
 * The [PunRPC] methods apply received values to this player's action handler, cast to the
 * Photon-specific actions. Time-outs are raised only by the owner and sent to every client through
 * the server, so every client runs TurnOver and starts the next turn from the same message.
 */
using Photon.Pun;
using UnityEngine;

namespace Tag.Carrom
{
    public class PunOnlinePlayer : OnlinePlayer
    {
        public PhotonView photonView;

        private void Awake()
        {
            // List.Find gives null when no entry matches, so playersData must already hold this
            // owner before Awake runs.
            networkPlayerData = NetworkManager.Instance.playersData.Find(x => x.networkID == photonView.Owner.ActorNumber);
            networkPlayerData.onlinePlayer = this;
        }

        public override void Init(PlayerSide side, int index, PlayerTeam team, PlayerProfile profile)
        {
            base.Init(side, index, team, profile);

            PlayerAim aim;
            if (GameManager.Instance.GET_SLING_SHOT())
                aim = PlayerAim.SLINGSHOT;
            else
                aim = PlayerAim.TRAJECTORY;

            // Tells the other clients which aim mode to use, chosen by the same setting as base
            // Init.
            photonView.RPC("SetStrikerPlayerAim", RpcTarget.Others, aim);
        }

        public override void OnTimeOver()
        {
            // Only the owning client raises the time-out; AllViaServer also delivers it back to
            // the sender.
            if (photonView.IsMine)
                photonView.RPC("OnTimeOverReceived", RpcTarget.AllViaServer);
        }

        public override void ShowEmoji(int index)
        {
            base.ShowEmoji(index);
            photonView.RPC("ShowEmojiReceived", RpcTarget.Others, index);
        }

        public override void ShowEmojiAtGAmeOver(int index)
        {
            base.ShowEmojiAtGAmeOver(index);
            photonView.RPC("ShowEmojiReceivedForGameOver", RpcTarget.Others, index);
        }

        public void SetSlingShot(float _distance, float _power, Vector3 _mousePos)
        {
            photonView.RPC("SetSlingShotAim", RpcTarget.Others, _distance, _power, _mousePos);
        }

        [PunRPC]
        public void OnTimeOverReceived()
        {
            // Calls the BasePlayer time-out directly, skipping this class's override so the RPC is
            // not sent again.
            base.OnTimeOver();
            GameManager.Instance.currentCarromGame.StartNextTurn();
        }


        [PunRPC]
        public void SetCarromRotationY(float y)
        {
            (actionHandler.rotateCoinsAction as PunRotateCoinsAction).carromRotationY = y;
        }

        [PunRPC]
        public void OnRotationDone()
        {
            (actionHandler.rotateCoinsAction as PunRotateCoinsAction).OnRotationDoneReceive();
        }

        [PunRPC]
        public void SetTrajectoryRotationY(float y)
        {
            (actionHandler.strikerAimAction as PunStrikerAimAction).trajectoryRotationY = y;
        }

        [PunRPC]
        public void SetStrikerPlayerAim(PlayerAim _playerAim)
        {
            // Applies to every PunOnlinePlayer not owned locally, not only to this one.
            var players = FindObjectsOfType<PunOnlinePlayer>();
            foreach (var player in players)
            {
                if (!player.GetComponent<PhotonView>().IsMine)
                {
                    player.striker.playerAim = _playerAim;

                    // In slingshot mode, the collider on a remote player's slingshot area is
                    // switched off.
                    if(_playerAim == PlayerAim.SLINGSHOT)
                        player.striker.slingShot.area.GetComponent<Collider>().enabled = false;
                }
            }
        }

        [PunRPC]
        public void SetSlingShotAim(float _distance, float _power, Vector3 _mousePos)
        {
            // Moves the slingshot of every striker whose owner is not local.
            var strikers = FindObjectsOfType<Striker>();
            foreach (var striker in strikers)
            {
                if (!striker.owner.GetComponent<PhotonView>().IsMine)
                {
                    striker.slingShot.RotateSlingShot(_distance, _power, _mousePos);
                }

            }
        }

        [PunRPC]
        public void SetStrikerNP(float np)
        {
            (actionHandler.strikerAimAction as PunStrikerAimAction).strikerNormalizePos = np;
        }

        [PunRPC]
        public void OnShoot(float power)
        {
            (actionHandler.strikerAimAction as PunStrikerAimAction).OnShootReceive(power);
        }

        [PunRPC]
        public void NetworkShotUnit(int index, string data, bool isLast)
        {
            // Packs the chunk's index, data and last flag and passes them to the power action.
            ReceivedNetworkShotUnit receivedNetworkShotUnit = new ReceivedNetworkShotUnit();
            receivedNetworkShotUnit.index = index;
            receivedNetworkShotUnit.data = data;
            receivedNetworkShotUnit.isLast = isLast;

            (actionHandler.strikerPowerAction as PunStrikerPowerAction).OnNetworkShotUnitReceive(receivedNetworkShotUnit);
        }

        [PunRPC]
        public void OnSimulationDone()
        {
            // Starts the next turn, then hides the waiting panel and stops its pending delay.
            GameManager.Instance.currentCarromGame.StartNextTurn();

            HideWaitingForPlayer();
        }

        [PunRPC]
        public void ShowEmojiReceived(int index)
        {
            // The receiving side only shows the emoji and does not send it on, unlike ShowEmoji.
            team.view.ShowEmoji(index);
        }

        [PunRPC]
        public void ShowEmojiReceivedForGameOver(int index)
        {
            team.view.ShowEmojiAtGameOver(index);
        }
    }
}
