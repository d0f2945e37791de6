/*
 * Holds the game's configuration assets and the player's state, and stores settings and progress
 * in PlayerPrefs. Awake publishes the static instance, replaces the inspector trajectory speed
 * with the saved value, bumps a stored counter and loads level progress from JSON before other
 * code uses it. While enabled, it listens for level-over events and moves saved level progress
 * past the level just finished. Experience earned in random matches advances the player's level
 * through the experience config, then sends player data to the server through APIManager. Striker
 * lookups search the regular config first and then the special one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Tag.Carrom
{
    public class DataManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so a caller that runs earlier sees null; if several instances wake,
        /// the last one overwrites it.
        /// </summary>
        public static DataManager Instance;
        [Header("Config")]
        public StrikersConfig strikersConfig;
        public StrikersConfig spicalStrikersConfig;
        public ExperienceConfig experienceConfig;

        [Header("Avatars")]
        public FakeName fakeNameMale;
        public FakeName fakeNameFemale;

        [Header("Level Data")]
        public LevelModeData levelModeData;
        public TrajectorySpeed trajectorySpeed;
        public FakePlayerProfile fakePlayerProfile;
        public Sprite avatarDefaultSprite;

        [Header("Player Data")]
        public PlayerData playerData = new PlayerData();

        public bool canShowShopNotification = true;

        /// <summary>
        /// Each property below reads or writes its PlayerPrefs key on every access, with no cached
        /// copy; the second GetX argument is what an unset key returns.
        /// </summary>
        public string UserId
        {
            get { return PlayerPrefs.GetString("UserId", string.Empty); }
            set { PlayerPrefs.SetString("UserId", value); }
        }

        public bool IsLoggedInWithFB
        {
            // Any nonzero stored value reads as true, while the setter only ever writes 0 or 1.
            get { return PlayerPrefs.GetInt("IsLoggedInWithFB", 0) == 0 ? false : true; }
            set { PlayerPrefs.SetInt("IsLoggedInWithFB", value == false ? 0 : 1); }
        }

        public bool Sound
        {
            // Defaults to on, but only an exact 1 reads as true, so any other stored integer reads
            // as off.
            get { return PlayerPrefs.GetInt("Sound", 1) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("Sound", value == false ? 0 : 1); }
        }

        public bool Vibrate
        {
            get { return PlayerPrefs.GetInt("Vibrate", 1) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("Vibrate", value == false ? 0 : 1); }
        }

        public bool Music
        {
            get { return PlayerPrefs.GetInt("Music", 1) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("Music", value == false ? 0 : 1); }
        }

        public bool TapToAim
        {
            get { return PlayerPrefs.GetInt("TapToAim", 1) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("TapToAim", value == false ? 0 : 1); }
        }

        public string LastLoginTime
        {
            get { return PlayerPrefs.GetString("LastLoginTime", string.Empty); }
            set { PlayerPrefs.SetString("LastLoginTime", value); }
        }

        public string FreeRewardTime
        {
            get { return PlayerPrefs.GetString("FreeRewardTime", string.Empty); }
            set { PlayerPrefs.SetString("FreeRewardTime", value); }
        }

        public int AdCount
        {
            get { return PlayerPrefs.GetInt("AdCount", 0); }
            set { PlayerPrefs.SetInt("AdCount", value); }
        }

        public int currentStrikerId
        {
            get { return PlayerPrefs.GetInt("currentStrikerId", 0); }
            set { PlayerPrefs.SetInt("currentStrikerId", value); }
        }

        public bool IsTutorialComplete
        {
            get { return PlayerPrefs.GetInt("IsTutorialComplete", 0) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("IsTutorialComplete", value == false ? 0 : 1); }
        }

        public bool IsRateUsPopUsShow
        {
            get { return PlayerPrefs.GetInt("IsRateUsPopUsShow", 1) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("IsRateUsPopUsShow", value == false ? 0 : 1); }
        }

        public int ShowRatePopUpInADay
        {
            get { return PlayerPrefs.GetInt("ShowRatePopUpInADay", 0); }
            set { PlayerPrefs.SetInt("ShowRatePopUpInADay", value); }
        }

        public int TotalMatchNumber
        {
            get { return PlayerPrefs.GetInt("TotalMatchNumber", 0); }
            set { PlayerPrefs.SetInt("TotalMatchNumber", value); }
        }

        public int TotalClaimedLevelChest
        {
            get { return PlayerPrefs.GetInt("TotalClaimedLevelChest", 0); }
            set { PlayerPrefs.SetInt("TotalClaimedLevelChest", value); }
        }

        public int playWithFriendsCounter
        {
            get { return PlayerPrefs.GetInt("PlayWithFriendsCounter", 0); }
            set { PlayerPrefs.SetInt("PlayWithFriendsCounter", value); }
        }

        public bool IsFreeEnergyClaimed
        {
            get { return PlayerPrefs.GetInt("IsFreeEnergyClaimed", 0) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("IsFreeEnergyClaimed", value == false ? 0 : 1); }
        }

        public bool canShowStrikerNotification
        {
            get { return PlayerPrefs.GetInt("canShowStrikerNotification", 1) == 1 ? true : false; }
            set { PlayerPrefs.SetInt("canShowStrikerNotification", value == false ? 0 : 1); }
        }

        /// <summary>
        /// The setter also updates the public trajectorySpeed field, keeping it equal to the stored
        /// value; an unset key casts 0 to the enum.
        /// </summary>
        public TrajectorySpeed TrajectorySpeed
        {
            get { return (TrajectorySpeed)PlayerPrefs.GetInt("TrajectorySpeed", 0); }
            set
            {
                PlayerPrefs.SetInt("TrajectorySpeed", (int)value);
                trajectorySpeed = value;
            }
        }

        void Awake()
        {
            // Reads the saved setting through the property, replacing whatever was assigned in the
            // inspector.
            trajectorySpeed = TrajectorySpeed;

            Instance = this;

            // Incremented on every Awake, so the stored count grows each time this component is
            // created.
            playWithFriendsCounter++;

            LoadLevelData();
        }

        void OnEnable()
        {
            // Paired with the removal in OnDisable, so the handler never runs while this component
            // is disabled or after it is destroyed.
            EventManager.onLevelOver += EventManager_onLevelOver;
        }

        void OnDisable()
        {
            EventManager.onLevelOver -= EventManager_onLevelOver;
        }

        // Gift Data
        public void SetGiftData(string key, bool value)
        {
            // The caller chooses the key, which shares PlayerPrefs with the properties above, so a
            // matching key would overwrite one of them.
            if (value == true)
                PlayerPrefs.SetInt(key, 1);
            else
                PlayerPrefs.SetInt(key, 0);
        }

        public bool GetGiftData(string key)
        {
            // An unset key reads as false.
            return PlayerPrefs.GetInt(key, 0) == 0 ? false : true;
        }

        [ContextMenu("Save Level Data")]
        public void SaveLevelData()
        {
            levelModeData.SaveLevelData();
        }

        /// <summary>
        /// With canWaitForAction, the progress view is shown and OnSaveDataComplete hides it and
        /// reports failure; otherwise the save gets a null callback and its result is not observed.
        /// The coroutine runs on this object, so deactivating or destroying it stops the save.
        /// </summary>
        public void SavePlayerData(bool canWaitForAction = false)
        {
            if (canWaitForAction)
            {
                UIManager.Instance.processView.ShowView();
                StartCoroutine(APIManager.Instance.SaveData(x => OnSaveDataComplete(x)));
            }
            else
            {
                StartCoroutine(APIManager.Instance.SaveData(null));
            }
        }

        public Gender GetRandomGender()
        {
            // Range over ints gives 0 to 99, and 0 to 79 yield MALE, so about 80% of results are
            // male.
            return UnityEngine.Random.Range(0, 100) < 80 ? Gender.MALE : Gender.FEMALE;
        }

        public string GetRandomName(Gender gender)
        {
            // Any value other than MALE uses the female name list.
            if (gender == Gender.MALE)
                return fakeNameMale.GetRandomName();
            else
                return fakeNameFemale.GetRandomName();
        }

        public Sprite GetRandomAvatar(Gender gender)
        {
            // Returns avatarDefaultSprite for every gender.
            return avatarDefaultSprite;
        }

        public void AddExperience(int xpToAdd)
        {
            // Only random-mode matches grant XP; in other modes nothing changes and nothing is
            // saved.
            if (GameManager.Instance.matchMode == MatchMode.RANDOM)
            {
                playerData.xp.current_xp += xpToAdd;
                // The level value indexes experienceDetails directly. At most one level-up happens
                // per call: with a threshold of 100 and 90 current XP, adding 250 gives 340, then
                // 240 after subtraction, and the level rises once even if 240 passes the next
                // threshold.
                if (playerData.xp.current_xp >= experienceConfig.experienceDetails[playerData.xp.level].experience)
                {
                    // At the last entry, the level stays put and XP is clamped to that entry's
                    // threshold.
                    if (playerData.xp.level < experienceConfig.experienceDetails.Length - 1)
                    {
                        playerData.xp.current_xp -= experienceConfig.experienceDetails[playerData.xp.level].experience;
                        playerData.xp.level++;
                        // Runs after the increment, so the logged level is the new one.
                        LogEvent();
                        GameWinningFx.SHOW_LEVEL_UP = true;
                    }
                    else
                    {
                        playerData.xp.current_xp = experienceConfig.experienceDetails[playerData.xp.level].experience;
                    }
                }
                // Saves without waiting, whether or not the level changed.
                SavePlayerData();
            }
        }

        public bool IsNoAdPackPurched()
        {
            return playerData.userData.isAdPackPurched;
        }

        /// <summary>
        /// Matches on the id field, not the array position. The regular config wins when both
        /// configs share an id, and no match falls back to the first regular striker, which throws
        /// if that array is empty.
        /// </summary>
        public StrikersDetails GetStrikerDetatils(int index)
        {
            int l = strikersConfig.strikersDetails.Length;

            for (int i = 0; i < l; i++)
            {
                if (strikersConfig.strikersDetails[i].id == index)
                {
                    return strikersConfig.strikersDetails[i];
                }
            }

            l = spicalStrikersConfig.strikersDetails.Length;
            for (int i = 0; i < l; i++)
            {
                if (spicalStrikersConfig.strikersDetails[i].id == index)
                {
                    return spicalStrikersConfig.strikersDetails[i];
                }
            }

            return strikersConfig.strikersDetails[0];
        }

        public StrikersDetails GetRandomStrikerDetatilsForAI(int level)
        {
            List<StrikersDetails> eligibleStrikers = new List<StrikersDetails>();
            int l = strikersConfig.strikersDetails.Length;

            for (int i = 0; i < l; i++)
            {
                // Regular strikers qualify at or below the level, but special ones only at exactly
                // that level. For example, level 5 gets every regular striker unlocking at 5 or
                // lower, plus the special strikers unlocking at exactly 5.
                if (strikersConfig.strikersDetails[i].unlockLevel <= level)
                {
                    eligibleStrikers.Add(strikersConfig.strikersDetails[i]);
                }
            }

            l = spicalStrikersConfig.strikersDetails.Length;
            for (int i = 0; i < l; i++)
            {
                if (spicalStrikersConfig.strikersDetails[i].unlockLevel == level)
                {
                    eligibleStrikers.Add(spicalStrikersConfig.strikersDetails[i]);
                }
            }

            // The int Range excludes its maximum, so every index is valid. With no eligible
            // strikers, Range(0, 0) returns 0 and indexing the empty list throws.
            return eligibleStrikers[UnityEngine.Random.Range(0, eligibleStrikers.Count)];
        }

        public void SavePlayerProfilePicture(Sprite s)
        {
            // Each call overwrites the same file and writes the sprite's whole texture, not just
            // its rect; EncodeToPNG requires a readable texture.
            File.WriteAllBytes(Application.persistentDataPath + "/ProfilePic.png", s.texture.EncodeToPNG());
        }

        public Sprite LoadPlayerProfilePicture()
        {
            // Throws if no picture has been saved yet.
            var bytes = File.ReadAllBytes(Application.persistentDataPath + "/ProfilePic.png");

            // The 1x1 size is a placeholder, because LoadImage resizes the texture to the decoded
            // image.
            Texture2D texture = new Texture2D(1, 1);
            texture.LoadImage(bytes);

            // Covers the full texture, with a centered pivot and 100 pixels per unit.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f), 100f);
        }

        private void EventManager_onLevelOver()
        {
            if (LevelManager.Instance.currentLevel != null)
            {
                // Progress only moves forward: with 4 saved, finishing level 4 stores 5, while
                // finishing level 2 leaves 4.
                if (levelModeData.currentLevelNumber <= LevelManager.Instance.currentLevel.levelNumber)
                {
                    levelModeData.currentLevelNumber = LevelManager.Instance.currentLevel.levelNumber + 1;
                    levelModeData.SaveLevelData();
                }
            }
        }

        void LoadLevelData()
        {
            var data = PlayerPrefs.GetString("LevelModeData", null);

            // A missing or empty key starts from a fresh LevelModeData.
            if (string.IsNullOrEmpty(data))
            {
                levelModeData = new LevelModeData();
            }
            else
            {
                levelModeData = JsonUtility.FromJson<LevelModeData>(data);
            }

            // Writing back at once means a fresh default is stored on the first run.
            levelModeData.SaveLevelData();
        }

        void OnSaveDataComplete(bool isSuccess)
        {
            // Both views are hidden first, so repeated saves do not leave a stale retry popup; a
            // failed save shows it again with the message.
            UIManager.Instance.processView.HideView();
            PopUp.Instance.popupSaveDataRetryView.HideView();

            if (!isSuccess)
            {
                PopUp.Instance.popupSaveDataRetryView.ShowView("Unable To Save Your Data On Server Please Try Again!");
            }
        }

        void LogEvent()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Concatenating with string.Empty turns each number into a string. Dictionary.Add
            // throws on a repeated key, so every key here must stay unique.
            data.Add("upgraded_level", playerData.xp.level + string.Empty);
            data.Add("coins", playerData.coins + string.Empty);
            data.Add("notes", playerData.notes + string.Empty);
            PlayerStatistics statistics = playerData.userData.statistics;

            // All statistics come from BLACK_AND_WHITE games only; other game types are not
            // reported.
            data.Add("online_game_played", statistics.onlineGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE).gamePlayed + string.Empty);
            data.Add("online_game_won", statistics.onlineGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE).gameWon + string.Empty);

            data.Add("local_1v1_games_played", statistics.offlineGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE).gamePlayed + string.Empty);

            data.Add("practice_games_played", statistics.computerGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE).gamePlayed + string.Empty);
            data.Add("practice_games_won", statistics.computerGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE).gameWon + string.Empty);
            NORRERIA.instance.LogEvent("level_up", "level_up", data);
        }

        void onFeatchFakeProfile(string name, Sprite sprite)
        {
        }
    }
}
