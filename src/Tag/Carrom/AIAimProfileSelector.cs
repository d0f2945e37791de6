/*
 * Scores how hard an AI shot is and picks an aiming profile to match. The score adds three terms,
 * each scaled by an inspector weight: the angle between the striker direction and the hole-coin
 * line, the number of intermediate hits, and the chained path length. The score is matched against
 * the configured ranges in list order, which gives a difficulty bucket. A random profile is then
 * drawn from the first difficulty entry with that bucket, and defaultProfile is returned when no
 * entry matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    [RequireComponent(typeof(AIStrikerAimAction))]
    public class AIAimProfileSelector : MonoBehaviour
    {
        public AIStrikerAimAction aIStrikerAimAction;

        [Header("Profiles")]
        public List<DifficultyProfile> difficultyProfiles;
        public TakeAimProfile defaultProfile;
        public TakeAimProfile confusedAIProfile;

        [Header("Shot Weights")]
        public float coinToHoleAngleWeight;
        public float intermidiateHitWeight;
        public float shotLengthWeight;

        [Header("Shot Difficulty Weight Range")]
        public List<WeightRangeOfProfile> weightRangeOfProfiles;

        public TakeAimProfile SelectProfileForAimingBasedOnDifficultyOfShot(AIShot aiShot)
        {
            var difficultyOfShot = DetermineDifficultyOfShot(aiShot);
            return GetAimProfileBasedOnDifficulty(difficultyOfShot);
        }

        private TakeAimProfile GetAimProfileBasedOnDifficulty(DifficultyOfShot difficultyOfShot)
        {
            foreach (var difficultyProfile in difficultyProfiles)
            {
                if (difficultyOfShot == difficultyProfile.difficultyOfShot)
                {
                    // The int overload of Random.Range excludes its upper bound, so any index from
                    // 0 to Count-1 can be drawn with equal chance.
                    return difficultyProfile.takeAimProfiles[Random.Range(0, difficultyProfile.takeAimProfiles.Count)];
                }

            }

            return defaultProfile;
        }

        private DifficultyOfShot DetermineDifficultyOfShot(AIShot aiShot)
        {
            float difficulty = 0;

            // Vector3.Angle gives 0 to 180 degrees; for example, with weights 0.1, 5 and 2, an
            // angle of 90, two hits and a length of 3 score 9 + 10 + 6 = 25.
            difficulty += Vector3.Angle(aiShot.strikerDir.normalized, (aiShot.hole.transform.position - aiShot.coin.transform.position).normalized) * coinToHoleAngleWeight;
            difficulty += aiShot.intermediateHits.Count * intermidiateHitWeight;
            difficulty += GetShotLength(aiShot) * shotLengthWeight;

            return GetDifficultyOfShot(difficulty);
        }

        private DifficultyOfShot GetDifficultyOfShot(float difficulty)
        {
            foreach (var wr in weightRangeOfProfiles)
            {
                if (difficulty >= wr.weightRange.x && difficulty <= wr.weightRange.y)
                {
                    return wr.difficultyOfShot;
                }
            }

            // Reached when the score falls in no range or the list is empty; the profile lookup
            // then uses a DEFAULT entry if one is configured, else defaultProfile.
            return DifficultyOfShot.DEFAULT;
        }

        private float GetShotLength(AIShot aiShot)
        {
            float shotLength = 0;

            // The path runs hole to coin, then coin through each intermediate hit, then the last
            // hit to strikerPos; with no hits it is hole-coin plus coin-striker.
            shotLength += Vector3.Distance(aiShot.hole.transform.position, aiShot.coin.transform.position);
            var lastHitPoint = aiShot.coin.transform.position;
            for (int i = 0; i < aiShot.intermediateHits.Count; i++)
            {
                // Each hit is measured from the previous one (the coin for the first), so the legs
                // chain into one path length.
                shotLength += Vector3.Distance(aiShot.intermediateHits[i].point, lastHitPoint);
                lastHitPoint = aiShot.intermediateHits[i].point;
            }
            shotLength += Vector3.Distance(lastHitPoint, aiShot.strikerPos);

            return shotLength;
        }
    }

    [System.Serializable]
    public class DifficultyProfile
    {
        public DifficultyOfShot difficultyOfShot;
        public List<TakeAimProfile> takeAimProfiles;
    }

    [System.Serializable]
    public class WeightRangeOfProfile
    {
        public DifficultyOfShot difficultyOfShot;
        public Vector2 weightRange;
    }
}
