using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// There is no unset member, so the default value is Compulsory.
    /// </summary>
    public enum RewardGenerationType
    {
        /// <summary>
        /// This reward type should be genrated at compulsory randam chance.
        /// </summary>
        Compulsory,
        /// <summary>
        /// All Possibly type of rewards should be generated at given percentage chances.
        /// </summary>
        Possibly
    }
}
