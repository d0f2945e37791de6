/*
 * Per-mode game counters for the player, split into online, offline and computer games, each
 * holding one entry per carrom game type. Init seeds those entries, and callers then reach them by
 * game type through GetData. OnGameStart bumps the played count and saves the player data,
 * OnGameEnd updates wins and streaks, and the total methods sum over the entries.
 */
using System.Collections.Generic;

namespace Tag.Carrom
{
    [System.Serializable]
    public class PlayerStatistics
    {
        public OnlineGamesStatistics onlineGamesStatistics = new OnlineGamesStatistics();
        public OfflineGamesStatistics offlineGamesStatistics = new OfflineGamesStatistics();
        public ComputerGamesStatistics computerGamesStatistics = new ComputerGamesStatistics();
        /// <summary>
        /// Appends rather than replaces, so it belongs on a fresh instance only. A second call adds
        /// a duplicate entry per type, and GetData, which uses Find, would only ever reach the
        /// first of each pair.
        /// </summary>
        public void Init()
        {
            onlineGamesStatistics.data.Add(new OnlineGamesStatisticsData() { carromGame = CarromGame.BLACK_AND_WHITE });
            onlineGamesStatistics.data.Add(new OnlineGamesStatisticsData() { carromGame = CarromGame.POINT_BASED });
            offlineGamesStatistics.data.Add(new OfflineGamesStatisticsData() { carromGame = CarromGame.BLACK_AND_WHITE });
            offlineGamesStatistics.data.Add(new OfflineGamesStatisticsData() { carromGame = CarromGame.POINT_BASED });
            computerGamesStatistics.data.Add(new ComputerGamesStatisticsData() { carromGame = CarromGame.BLACK_AND_WHITE });
            computerGamesStatistics.data.Add(new ComputerGamesStatisticsData() { carromGame = CarromGame.POINT_BASED });
        }
        /// <summary>
        /// Only played counts are summed across the three modes; wins are not included.
        /// </summary>
        public int GetTotalGamePlayedInAllModes()
        {
            return onlineGamesStatistics.GetTotalGamesPlayed() + offlineGamesStatistics.GetTotalGamesPlayed() + computerGamesStatistics.GetTotalGamesPlayed();
        }
    }
    [System.Serializable]
    public class OnlineGamesStatistics
    {
        public List<OnlineGamesStatisticsData> data = new List<OnlineGamesStatisticsData>();
        /// <summary>
        /// A game type without an entry is ignored, and in that case nothing is saved either.
        /// </summary>
        public void OnGameStart(CarromGame carromGame)
        {
            OnlineGamesStatisticsData entry = GetData(carromGame);
            if (entry != null)
            {
                entry.gamePlayed++;
                DataManager.Instance.playerData.Save(false);
            }
        }
        /// <summary>
        /// A win raises gameWon and currentStreak, and lifts winStreak when the current run beats
        /// it; a loss resets only currentStreak. For results W, W, L, W the current streak goes 1,
        /// 2, 0, 1 and winStreak ends at 2.
        /// </summary>
        public void OnGameEnd(CarromGame carromGame, bool isWin)
        {
            OnlineGamesStatisticsData entry = GetData(carromGame);
            if (entry != null)
            {
                if (isWin)
                {
                    entry.gameWon++;
                    entry.currentStreak++;
                    if (entry.currentStreak > entry.winStreak)
                    {
                        entry.winStreak = entry.currentStreak;
                    }
                }
                else
                {
                    entry.currentStreak = 0;
                }
            }
        }
        /// <summary>
        /// Returns the first entry whose carromGame matches, or null when there is none or when
        /// data itself is null.
        /// </summary>
        public OnlineGamesStatisticsData GetData(CarromGame carromGame)
        {
            if (data != null)
                return data.Find(x => x.carromGame == carromGame);
            return null;
        }
        /// <summary>
        /// A null data list gives 0 rather than an exception.
        /// </summary>
        public int GetTotalGamesPlayed()
        {
            int gamePlayed = 0;
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    gamePlayed += data[i].gamePlayed;
                }
            }
            return gamePlayed;
        }
        /// <summary>
        /// Total wins across game types; entries with 3 and 2 wins give 5.
        /// </summary>
        public int GetTotalGamesWon()
        {
            int gamesWon = 0;
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    gamesWon += data[i].gameWon;
                }
            }
            return gamesWon;
        }
    }
    [System.Serializable]
    public class OnlineGamesStatisticsData
    {
        public CarromGame carromGame = new CarromGame();
        public int gamePlayed = 0;
        public int gameWon = 0;
        public int winStreak = 0;
        public int currentStreak = 0;
    }
    [System.Serializable]
    public class OfflineGamesStatisticsData
    {
        public CarromGame carromGame = new CarromGame();
        public int gamePlayed = 0;
    }
    [System.Serializable]
    public class ComputerGamesStatistics
    {
        public List<ComputerGamesStatisticsData> data = new List<ComputerGamesStatisticsData>();
        public void OnGameStart(CarromGame carromGame)
        {
            ComputerGamesStatisticsData entry = GetData(carromGame);
            if (entry != null)
            {
                entry.gamePlayed++;
                DataManager.Instance.playerData.Save(false);
            }
        }
        /// <summary>
        /// Same streak rule as online play: wins extend currentStreak and can raise winStreak, and
        /// a loss sets currentStreak back to 0.
        /// </summary>
        public void OnGameEnd(CarromGame carromGame, bool isWin)
        {
            ComputerGamesStatisticsData entry = GetData(carromGame);
            if (entry != null)
            {
                if (isWin)
                {
                    entry.gameWon++;
                    entry.currentStreak++;
                    if (entry.currentStreak > entry.winStreak)
                    {
                        entry.winStreak = entry.currentStreak;
                    }
                }
                else
                {
                    entry.currentStreak = 0;
                }
            }
        }
        /// <summary>
        /// The first entry with an equal carromGame wins; null when none matches or data is null.
        /// </summary>
        public ComputerGamesStatisticsData GetData(CarromGame carromGame)
        {
            if (data != null)
                return data.Find(x => x.carromGame == carromGame);
            return null;
        }
        public int GetTotalGamesPlayed()
        {
            int gamePlayed = 0;
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    gamePlayed += data[i].gamePlayed;
                }
            }
            return gamePlayed;
        }
        public int GetTotalGamesWon()
        {
            int gamesWon = 0;
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    gamesWon += data[i].gameWon;
                }
            }
            return gamesWon;
        }
    }

    [System.Serializable]
    public class ComputerGamesStatisticsData
    {
        public CarromGame carromGame = new CarromGame();
        public int gamePlayed = 0;
        public int gameWon = 0;
        public int winStreak = 0;
        public int currentStreak = 0;
    }
}
