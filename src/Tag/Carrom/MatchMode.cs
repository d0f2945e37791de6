/*
 * How a match was arranged, with NONE at zero as the default.
 */
namespace Tag.Carrom
{
    public enum MatchMode
    {
        NONE,
        FRIENDLY_MATCH,
        PRIVATE_ROOM,
        RANDOM
    }
}
