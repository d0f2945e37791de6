namespace Tag.Carrom
{
    /// <summary>
    /// Values run from 0 (COIN_POCKET) to 5 (SURVIVAL) in declared order. By the member comments,
    /// GOAL_POST and SURVIVAL are time-constrained and the rest are move-constrained.
    /// </summary>
    public enum LevelType
    {
        /// <summary>
        /// Coin Pocket is a carrom level which has constraint type moves and objective type is coins.
        /// </summary>
        COIN_POCKET,
        /// <summary>
        /// Point Region is a carrom level which has constraint type moves and objective type is to get minimum points.
        /// </summary>
        POINT_REGION,
        /// <summary>
        /// Goal Post is a carrom level which has constraint type time and objective type is coins.
        /// </summary>
        GOAL_POST,
        /// <summary>
        /// Bullseye is a carrom level which has constraint type moves and objective type is coins and look same as Coin Pocket.
        /// </summary>
        BULLSEYE,
        /// <summary>
        /// Target Hit is a carrom level which has constraint type moves and objective type is coins and behaviour different than Coin Pocket.
        /// </summary>
        TARGET_HIT,
        /// <summary>
        /// Survival is a carrom level which has constraint type time and looks same as Goal Post.
        /// </summary>
        SURVIVAL
    }
}
