/*
 * When a power-up applies, in game or after game; IN_GAME is the default.
 */
namespace Tag.Carrom
{
    public enum  PowerUpExecutionType
    {
        IN_GAME,
        AFTER_GAME
    }
}
