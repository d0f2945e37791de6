namespace Tag.Carrom
{
    public enum PlayerType
    {
        /// <summary>
        /// NONE is 0, so an unset PlayerType is none of the listed kinds.
        /// </summary>
        NONE,
        OFFLINE,
        /// <summary>
        /// Offline player who is being played by AI.
        /// </summary>
        AI,
        ONLINE,
        ONLINE_NETWORK,
        CHALLANGE_MODE,
        LEVEL_MODE
    }
}
