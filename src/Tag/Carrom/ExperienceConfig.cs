using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The experience needed to pass each level; index is the level.
    /// </summary>
    [CreateAssetMenu(fileName = "Experience Config", menuName = "Carrom/Experience Config")]
    public class ExperienceConfig : ScriptableObject
    {
        public ExperienceDetail[] experienceDetails;
    }

    [Serializable]
    public class ExperienceDetail
    {
        public int experience;
    }
}
