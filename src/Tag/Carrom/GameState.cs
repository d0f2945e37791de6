namespace Tag.Carrom
{
    public enum GameState
    {
        /// <summary>
        /// NONE is 0, so an unset state is NONE rather than GAMEPLAY.
        /// </summary>
        NONE,
        /// <summary>
        /// During this state all game play actions would be done.
        /// </summary>
        GAMEPLAY
        
    }
}
