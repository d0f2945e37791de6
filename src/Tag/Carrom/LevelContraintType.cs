namespace Tag.Carrom
{
    /// <summary>
    /// There is no unset member, so the default value is TIME_CONSTRAINT.
    /// </summary>
    public enum LevelContraintType
    {
        /// <summary>
        /// Player will have to finish level with in given time.
        /// </summary>
        TIME_CONSTRAINT,
        /// <summary>
        /// Player will have to finish level with given max move count.
        /// </summary>
        MOVES_CONSTRAINT
    }
}
