// Replaces the EnergySuite asset: the stored timed values, restored from PlayerPrefs on first use, and the game's
// settings for them.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace EnergySuite
{
    public static class EnergySuiteConfig
    {
        /// <summary>The game's settings asset, read once: each timed value's refill minutes and maximum.</summary>
        private static readonly JObject Settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "EnergySuiteConfig.json")));

        public static Dictionary<TimeValue, TimeBasedValue> StoredInfo = new Dictionary<TimeValue, TimeBasedValue>();

        static EnergySuiteConfig()
        {
            Load();
        }

        /// <summary>Restores the values stored in PlayerPrefs, as the asset does when the game starts.</summary>
        public static void Load()
        {
            StoredInfo.Clear();
            foreach (TimeValue type in Enum.GetValues(typeof(TimeValue)))
            {
                TimeBasedValue saved = TimeBasedValue.Load(type);
                if (saved != null)
                {
                    StoredInfo[type] = saved;
                }
            }
            // The scripts read StoredInfo[TimeValue.Energy] without adding it, as the game's settings
            // ship with its entries.
            foreach (JProperty entry in Settings.Properties())
            {
                TimeValue type = (TimeValue)Enum.Parse(typeof(TimeValue), entry.Name);
                if (!StoredInfo.ContainsKey(type))
                {
                    StoredInfo[type] = new TimeBasedValue(type, (int)entry.Value["refillMinutes"], 0, (int)entry.Value["max"]);
                }
            }
        }

        public static void AddStoredInfo(TimeValue type, TimeBasedValue value)
        {
            StoredInfo[type] = value;
        }

        public static bool IsTimeValuePresentInInfo(TimeValue type)
        {
            return StoredInfo.ContainsKey(type);
        }

        public static bool IsValueFull(TimeValue type)
        {
            TimeBasedValue value;
            if (!StoredInfo.TryGetValue(type, out value))
            {
                return false;
            }
            value.Refresh();
            return value.IsFull;
        }
    }
}
