/*
 * Obstacle shapes, line, circle, triangle or square, with NONE at zero.
 */
namespace Tag.Carrom
{
    public enum ObstacleType
    {
        NONE,
        LINE,
        CIRCLE,
        TRIANGLE,
        SQUARE
    }
}
