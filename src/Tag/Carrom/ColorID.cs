namespace Tag.Carrom
{
    /// <summary>
    /// Color ids for coin in point based game.IDs started with 1 for this game to call striker color as well.Striker color will decide on the basis of origanal coin color. 
    /// </summary>
    public enum ColorID
    {
        /// <summary>
        /// NONE is 0, so COLOR_1 through COLOR_7 take the values 1 to 7.
        /// </summary>
        NONE=0,
        COLOR_1,
        COLOR_2,
        COLOR_3,
        COLOR_4,
        COLOR_5,
        COLOR_6,
        COLOR_7
    }
    
}
