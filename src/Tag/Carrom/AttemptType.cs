/*
 * Tells a new attempt from a replay; NEW is zero and the default.
 */
namespace Tag.Carrom
{
    public enum AttemptType
    {
        NEW,
        PLAY_AGAIN
    }
}
