/*
 * Marks a reward as Random or Static; Random is zero and the default.
 */
using System;
namespace Tag.Carrom
{
    public enum RewardType
    {
        Random,
        Static
    }
}
