/*
 * Holds the striker catalogue as an asset and turns each striker's small integer stats into
 * gameplay values. GetStrikerGamePlaySprite looks up by array position, not by the id field.
 * GetRandomStrikerIndexForAI draws evenly among strikers whose unlock level the given level
 * reaches. StrikersConfigEditor copies its parallel lists into the array through context-menu
 * commands, each reading list entry i - startingIndex for striker i.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom {
    [CreateAssetMenu(fileName = "Strikers Config", menuName = "Carrom/Strikers Config")]
    public class StrikersConfig : ScriptableObject {
        public StrikersDetails[] strikersDetails;

        /// <summary>
        /// The id here is an array index into strikersDetails, and an index outside the array
        /// throws.
        /// </summary>
        public Sprite GetStrikerGamePlaySprite(int id) {
            return strikersDetails[id].sprite;
        }

        /// <summary>
        /// Collects every index with unlockLevel &lt;= playerLevel and returns one at random;
        /// Random.Range with int arguments excludes the upper bound, so each collected index can be
        /// picked. Example: unlock levels 0, 3, 8 at level 5 give indices 0 or 1. If none qualify,
        /// the list is empty and the indexing throws.
        /// </summary>
        public int GetRandomStrikerIndexForAI(int playerLevel) {
            List<int> lstStrikerIndex = new List<int>();
            for (int i = 0; i < strikersDetails.Length; i++) {
                if (strikersDetails[i].unlockLevel <= playerLevel) {
                    lstStrikerIndex.Add(i);
                }
            }
            return lstStrikerIndex[UnityEngine.Random.Range(0, lstStrikerIndex.Count)];
        }
    }

    [Serializable]
    public class StrikersDetails {
        public string name;
        public int id;
        public StrikerCategory category;
        public Sprite sprite3dUI;
        public Sprite sprite;
        public Texture texture;
        public int force;
        public int time;
        public int aim;
        public int buyValue;
        public int unlockLevel;
        public GameObject objectTrailEffect;

        /// <summary>
        /// Linear: force 0 gives 400 and each point adds 50, so force 3 gives 550.
        /// </summary>
        public float GetRealForce() {
            return force * 50 + 400;
        }

        /// <summary>
        /// Linear: time 0 gives 25 and each point adds 1.25, so time 4 gives 30.
        /// </summary>
        public float GetRealTime() {
            return time * 1.25f + 25;
        }

        /// <summary>
        /// Two linear pieces: aim 5 gives 1.15 but aim 6 gives 1.65. The step from 5 to 6 rises by
        /// 0.5, while other steps rise by 0.1 below it and 0.15 above it.
        /// </summary>
        public float GetRealAim() {
            if (aim <= 5) {
                return aim * 0.1f + 0.65f;
            }
            return aim * 0.15f + 0.75f;
        }

    }

    public class StrikersConfigEditor : MonoBehaviour {
        public StrikersConfig strikersConfig;
        /// <summary>
        /// Defaults to 1, so striker 0 is left untouched and list element 0 goes to striker 1.
        /// </summary>
        public int startingIndex = 1;  //for editor purpose
        public List<string> name = new List<string>();
        public List<int> id = new List<int>();
        public List<StrikerCategory> category = new List<StrikerCategory>();
        public List<Sprite> sprite3dUI = new List<Sprite>();
        public List<Sprite> sprite = new List<Sprite>();
        public List<Texture> texture = new List<Texture>();
        public List<int> force = new List<int>();
        public List<int> time = new List<int>();
        public List<int> aim = new List<int>();
        public List<int> buyValue = new List<int>();
        public List<int> unlockLevel = new List<int>();
        public List<GameObject> objectTrailEffect = new List<GameObject>();

        /// <summary>
        /// Each list needs at least strikersDetails.Length - startingIndex entries; otherwise the
        /// loop throws after some strikers have already been written.
        /// </summary>
        [ContextMenu("Set Striker Name")]
        public void SetStrikerName() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].name = name[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Id")]
        public void SetStrikerId() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].id = id[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Category")]
        public void SetStrikerCategory() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].category = category[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Sprite UI")]
        public void SetStrikerSpriteUI() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].sprite3dUI = sprite3dUI[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Sprite GamePlay")]
        public void SetStrikerSpriteGamePlay() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].sprite = sprite[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Texture")]
        public void SetStrikerTexture() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].texture = texture[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Force")]
        public void SetStrikerForce() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].force = force[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Time")]
        public void SetStrikerTime() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].time = time[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Aim")]
        public void SetStrikerAim() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].aim = aim[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Buy Value")]
        public void SetStrikerBuyValue() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].buyValue = buyValue[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Unlock Level")]
        public void SetStrikerUnlockLevel() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].unlockLevel = unlockLevel[i - startingIndex];
            }
        }

        [ContextMenu("Set Striker Trail Effect")]
        public void SetStrikerTrailEffect() {
            for (int i = startingIndex; i < strikersConfig.strikersDetails.Length; i++) {
                strikersConfig.strikersDetails[i].objectTrailEffect = objectTrailEffect[i - startingIndex];
            }
        }

    }

}
