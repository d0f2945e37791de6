namespace Tag.Carrom
{
    public enum GameMode
    {
        /// <summary>
        /// NONE is 0, so an unset GameMode means no mode is chosen.
        /// </summary>
        NONE,
        OFFLINE,
        OFFLINE_AI,
        ONLINE,
        /// <summary>
        /// Game mode for challange streak.
        /// </summary>
        CHALLANGE_STREAK,
        /// <summary>
        /// Game mode for levels.
        /// </summary>
        LEVEL
    }
}
