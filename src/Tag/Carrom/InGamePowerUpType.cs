namespace Tag.Carrom
{
    /// <summary>
    /// There is no unset member, so the default value is UNDO.
    /// </summary>
    public enum InGamePowerUpType
    {
        /// <summary>
        /// Active powerup will re set last coin movement that happened after my last shot.
        /// </summary>
        UNDO,
        /// <summary>
        /// Active powerup will increade length of trajectory.
        /// </summary>
        BIG_TRAJECTORY
    }
}
