// Replaces the EnergySuite asset: the kinds of timed values the game keeps.
namespace EnergySuite
{
    public enum TimeValue
    {
        Energy,
        // The two below are the game's own additions to the asset's list.
        Level_Chest,
        Infinate_Energy
    }
}
