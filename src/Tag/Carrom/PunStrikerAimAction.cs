using Photon.Pun;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Aiming in an online game: the owner's aim and shot go to the other client, which mirrors
    /// the aiming line and the striker's place on the baseline and plays the shot received.
    /// </summary>
    public class PunStrikerAimAction : StrikerAimAction
    {
        public float trajectoryRotationY;
        /// <summary>The striker's place along the baseline, from 0 (one end) to 1 (the other).</summary>
        public float strikerNormalizePos = 0.5f;

        private PunOnlinePlayer Player => (PunOnlinePlayer)actionHandler.player;

        public override void Update()
        {
            if (!isActive || Player.photonView.IsMine)
                return;
            actionHandler.player.striker.trajectory.SetAngle(trajectoryRotationY);
            PlayerSide side = actionHandler.player.side;
            float along = Mathf.Lerp(-side.baselineHalfLength, side.baselineHalfLength, strikerNormalizePos);
            actionHandler.player.striker.transform.position = side.transform.TransformPoint(new Vector3(along, 0, 0));
        }

        public override void Aim(float angle)
        {
            if (!isActive || !Player.photonView.IsMine)
                return;
            base.Aim(angle);
            Player.photonView.RPC("SetTrajectoryRotationY", RpcTarget.Others, angle);
        }

        public override void OnShoot(float power)
        {
            if (!isActive || !Player.photonView.IsMine)
                return;
            Player.photonView.RPC("OnShoot", RpcTarget.Others, power);
            base.OnShoot(power);
        }

        /// <summary>The owner's shot, played on this client.</summary>
        public void OnShootReceive(float power)
        {
            base.OnShoot(power);
        }
    }
}
