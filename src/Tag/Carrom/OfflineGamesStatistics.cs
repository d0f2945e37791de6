using System;
using System.Collections.Generic;
using UnityEngine;
using Tag.Carrom;

namespace Tag.Carrom {
    [Serializable]
    public class OfflineGamesStatistics {
        public List<OfflineGamesStatisticsData> data = new List<OfflineGamesStatisticsData>();

        /// <summary>
        /// Update game played count when game starts
        /// </summary>
        public void OnGameStart(CarromGame carromGame) {
            // A game type with no entry is neither counted nor saved, because entries are never
            // added here.
            OfflineGamesStatisticsData entry = GetData(carromGame);
            if (entry != null) {
                entry.gamePlayed++;
                DataManager.Instance.playerData.Save(false);
            }
        }

        /// <summary>
        /// Get data according to game type
        /// </summary>
        public OfflineGamesStatisticsData GetData(CarromGame carromGame) {
            if (data != null) {
                // Find returns the first match, so with duplicate entries only the first is
                // incremented, while the total sums them all.
                return data.Find(x => x.carromGame == carromGame);
            }
            return null;
        }

        /// <summary>
        /// Get total game played of all game type
        /// </summary>
        public int GetTotalGamesPlayed() {
            // A null or empty list gives 0; entries with 3 and 5 plays give 8.
            int totalGamesPlayed = 0;
            if (data != null) {
                for (int i = 0; i < data.Count; i++) {
                    totalGamesPlayed += data[i].gamePlayed;
                }
            }
            return totalGamesPlayed;
        }
    }
}
