namespace Tag.Carrom
{
    /// <summary>
    /// CLOSE is 0, so an unset status reads as a chest that cannot be claimed.
    /// </summary>
    public enum LevelChestStatus
    {
        /// <summary>
        /// Chest is closed and can not be claimed as rewards.
        /// </summary>
        CLOSE,
        /// <summary>
        /// Chest is available to be claimed as rewards.
        /// </summary>
        AVAILABLE,
        /// <summary>
        /// It is indication for Start sceen that Chest is TO_BE_CLAIMED.
        /// </summary>
        TO_BE_CLAIMED
    }
}
