/*
 * Selects between the black-and-white and point-based carrom rule sets.
 */
namespace Tag.Carrom
{
    public enum CarromGame
    {
        BLACK_AND_WHITE,
        POINT_BASED
    }
}
