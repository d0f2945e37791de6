namespace Tag.Carrom
{
    /// <summary>A practice game against the computer at the chosen difficulty.</summary>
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
    }
}
