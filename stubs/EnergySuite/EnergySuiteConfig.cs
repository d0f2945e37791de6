// Replaces the EnergySuite asset: the stored timed values, restored from PlayerPrefs on first use.
using System;
using System.Collections.Generic;

namespace EnergySuite
{
    public static class EnergySuiteConfig
    {
        // The game's real Energy settings are not in the sources; these stand in for them.
        public const int DefaultEnergyMax = 5;
        public const int DefaultEnergyRefillMinutes = 30;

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
            // The scripts read StoredInfo[TimeValue.Energy] without adding it, as the asset's config
            // ships with its entries.
            if (!StoredInfo.ContainsKey(TimeValue.Energy))
            {
                StoredInfo[TimeValue.Energy] = new TimeBasedValue(TimeValue.Energy, DefaultEnergyRefillMinutes, 0, DefaultEnergyMax);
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
