/*
 * Five challenge difficulty tiers, EASY through SAVAGE, numbered 0 to 4.
 */
namespace Tag.Carrom
{
    public enum DifficultyOfChallange
    {
        EASY,
        MEDIUM,
        HARD,
        INSANE,
        SAVAGE
    }
}
