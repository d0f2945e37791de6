namespace Tag.Carrom
{
    /// <summary>
    /// A game against the computer: practice at the chosen difficulty, or, after matchmaking for
    /// a room, a stand-in opponent whose difficulty the room decides.
    /// </summary>
    public class OfflineAIGameMode : OfflineGameMode
    {
        public OfflineAIGameModeType offlineAIGameModeType;
        public BehaviourProfileMode behaviourProfileMode;

        public OfflineAIGameMode()
        {
            gameMode = GameMode.OFFLINE_AI;
        }

        public void SetAIBehaviourDifficultyProfileForOfflineComputerAI(BehaviourProfileMode mode)
        {
            behaviourProfileMode = mode;
        }

        /// <summary>The difficulty as the analytics events name it: "easy", "medium" or "hard".</summary>
        public string GetDifficultyString()
        {
            return behaviourProfileMode.ToString().ToLower();
        }

        public override void OnGameStart(CarromGame carromGame)
        {
            DataManager.Instance.playerData.userData.statistics.computerGamesStatistics.OnGameStart(carromGame);
        }

        public override void OnGameOver(CarromGame carromGame, PlayerTeam winner)
        {
            DataManager.Instance.playerData.userData.statistics.computerGamesStatistics.OnGameEnd(carromGame, winner == myTeam);
        }

        protected override PlayerType GetPlayerType(int index)
        {
            return index == 0 ? PlayerType.OFFLINE : PlayerType.AI;
        }

        /// <summary>This device's player against the computer's profile.</summary>
        protected override PlayerProfile GetProfile(int index)
        {
            if (index != 0)
                return PlayerManager.Instance.playerProfiles[index];
            PlayerData playerData = DataManager.Instance.playerData;
            return new PlayerProfile { playerName = playerData.playerName, sprite = playerData.spritePicture, strikerIndex = playerData.currentStrikerId };
        }
    }
}
