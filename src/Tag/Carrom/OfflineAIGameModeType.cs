namespace Tag.Carrom
{
    /// <summary>
    /// There is no unset member, so the default value is AI.
    /// </summary>
    public enum OfflineAIGameModeType
    {
        /// <summary>
        /// Offline game mode vs AI.
        /// </summary>
        AI,
        /// <summary>
        /// Fake online mode vs AI.
        /// </summary>
        FAKE_ONLINE
    }
}
