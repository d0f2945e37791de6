namespace Tag.Carrom
{
    /// <summary>
    /// No zero-named member exists, so the default value is PLUS_MOVES.
    /// </summary>
    public enum AfterGamePowerUpType
    {
        /// <summary>
        /// Purchasing this power up will add 3 extra ,moves count in Eliminator Game.
        /// </summary>
        PLUS_MOVES,
        /// <summary>
        /// Purchasing this power up will add 60 extra seconds  in Survival Level.
        /// </summary>
        PLUS_SECONDS
    }
}
