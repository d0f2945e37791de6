// Replaces the EnergySuite asset: the calls and events the game uses on its timed values.
using System;
using UnityEngine;

namespace EnergySuite
{
    public static class EnergySuiteManager
    {
        private static Action<int, TimeBasedValue> amountChanged;
        private static Action<TimeSpan, TimeBasedValue> timeLeftChanged;
        private static EnergySuiteTicker ticker;

        public static event Action<int, TimeBasedValue> OnAmountChanged
        {
            add
            {
                EnsureTicker();
                amountChanged += value;
            }
            remove
            {
                amountChanged -= value;
            }
        }

        // Raised once a second for every stored value that is still refilling.
        public static event Action<TimeSpan, TimeBasedValue> OnTimeLeftChanged
        {
            add
            {
                EnsureTicker();
                timeLeftChanged += value;
            }
            remove
            {
                timeLeftChanged -= value;
            }
        }

        public static void OnAddValue(TimeBasedValue value)
        {
            EnergySuiteConfig.StoredInfo[value.Type] = value;
            value.Save();
            EnsureTicker();
            RaiseAmountChanged(value);
        }

        public static void OnRemoveValue(TimeValue type)
        {
            EnergySuiteConfig.StoredInfo.Remove(type);
            TimeBasedValue.DeleteSaved(type);
        }

        public static bool IsFull(TimeValue type)
        {
            return EnergySuiteConfig.IsValueFull(type);
        }

        public static int GetAmount(TimeValue type)
        {
            TimeBasedValue value = Find(type);
            return value == null ? 0 : value.Amount;
        }

        public static int GetMaxAmount(TimeValue type)
        {
            TimeBasedValue value = Find(type);
            return value == null ? 0 : value.MaxAmount;
        }

        // Spends the amount if enough is there; a value that was full starts refilling.
        public static bool Use(TimeValue type, int amount)
        {
            EnsureTicker();
            TimeBasedValue value;
            if (!EnergySuiteConfig.StoredInfo.TryGetValue(type, out value))
            {
                return false;
            }
            return value.Take(amount);
        }

        internal static void RaiseAmountChanged(TimeBasedValue value)
        {
            if (amountChanged != null)
            {
                amountChanged(value.Amount, value);
            }
        }

        internal static void RaiseTimeLeftChanged(TimeBasedValue value)
        {
            if (timeLeftChanged != null)
            {
                timeLeftChanged(value.TimeLeft, value);
            }
        }

        private static TimeBasedValue Find(TimeValue type)
        {
            TimeBasedValue value;
            if (!EnergySuiteConfig.StoredInfo.TryGetValue(type, out value))
            {
                return null;
            }
            value.Refresh();
            return value;
        }

        private static void EnsureTicker()
        {
            if (ticker == null)
            {
                GameObject go = new GameObject("EnergySuiteTicker");
                UnityEngine.Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<EnergySuiteTicker>();
            }
        }
    }
}
