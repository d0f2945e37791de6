/*
 * Local player that rotates the gameplay view to its side's yaw, plays the turn sound at turn
 * start, and starts the next turn as soon as its own turn is over.
 */
namespace Tag.Carrom
{
    public class OfflinePlayer : BasePlayer
    {

        public override void AnimateCamera()
        {
            // The z rotation equals the side's local y angle; a side at 180 degrees turns the view
            // upside down.
            GameplayUIManager.Instance.gameplayOriantation.ChangeOriantation(
                new UnityEngine.Vector3(0, 0, 1) * side.transform.localEulerAngles.y);
        }

        public override void TurnStart(bool isFirstTurn = false)
        {
            base.TurnStart(isFirstTurn);
            SoundManager.Instance.PlayPlayerTurnSFX();

            // Vibrates only when the game is online.
            if (GameManager.Instance.IsOnlineGame())
                Vibration.Vibrate(150);
        }

        public override void TurnOver()
        {
            base.TurnOver();

            GameManager.Instance.currentCarromGame.StartNextTurn();
        }
    }
}
