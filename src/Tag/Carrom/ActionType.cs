/*
 * Names one action among coin rotation, striker aim and striker power, with NONE at zero.
 */
namespace Tag.Carrom
{
    public enum ActionType
    {
        NONE=0,
        ROTATE_COINS,
        STRIKER_AIM,
        STRIKER_POWER
    }
}
