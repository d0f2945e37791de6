using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The screen over the board: the team panels, the time left in the turn, the tutorial hint,
    /// the pocketed-piece feedback and the waiting-for-player popup.
    /// </summary>
    public class GameplayView : MonoBehaviour
    {
        public InGameTutorial inGameTutorial;
        public CoinPocketFeedbackView coinPocketFeedbackView;
        public PopUpAnimation goWaitingForPlayer;
        public PlayerTeamView[] playerTeamViews1v1;
        public PlayerTeamView[] playerTeamViews2v2;
        public float remaingTurnTime;
    }
}
