/*
 * Reward kinds, from currencies and power-ups to energy and strikers, numbered 0 to 5.
 */
namespace Tag.Carrom
{
    public enum Rewards
    {
        Coins,
        Notes,
        Big_Trajactory_Power_Up,
        Undo_Power_Up,
        Energy,
        Striker

    }
}
