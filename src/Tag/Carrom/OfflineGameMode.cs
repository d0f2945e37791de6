/*
 * Marks a game mode as OFFLINE and counts each started game in the offline games statistics;
 * OfflineAIGameMode overrides the start to count elsewhere.
 */
namespace Tag.Carrom
{
    /// <summary>A local game: the players share one device.</summary>
    public class OfflineGameMode : BaseGameMode
    {
        public AttemptType attemptType;

        public OfflineGameMode()
        {
            gameMode = GameMode.OFFLINE;
        }

        public override void OnGameStart(CarromGame carromGame)
        {
            DataManager.Instance.playerData.userData.statistics.offlineGamesStatistics.OnGameStart(carromGame);
        }
    }
}
