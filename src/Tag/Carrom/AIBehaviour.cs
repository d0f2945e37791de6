using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// How the computer aims, by the difficulty chosen: it takes the aim profile the selector
    /// gives for how hard the shot is, or, as often as its difficulty lets it be confused, the
    /// selector's confused profile.
    /// </summary>
    public class AIBehaviour : MonoBehaviour
    {
        public List<BehaviourProfile> behaviourProfiles = new List<BehaviourProfile>();

        public void ExecuteBehaviour(AIPlayer player, AIAimProfileSelector selector, AIStrikerAimAction aimAction, Action onAimed)
        {
            BehaviourProfileMode mode = GameManager.Instance.offlineAIGameMode.behaviourProfileMode;
            BehaviourProfile behaviour = behaviourProfiles.Find(b => b.behaviourProfileMode == mode);
            bool isConfused = UnityEngine.Random.Range(0, 100) < behaviour.confusedChance;
            TakeAimProfile profile = isConfused ? selector.confusedAIProfile : selector.SelectProfileForAimingBasedOnDifficultyOfShot(aimAction.aiShot);
            profile.TakeAim(player, aimAction.aiShot, onAimed);
        }
    }

    [Serializable]
    public class BehaviourProfile
    {
        public BehaviourProfileMode behaviourProfileMode;
        /// <summary>Out of 100: how often the computer aims with the confused profile.</summary>
        public int confusedChance;
    }
}
