// Replaces the EnergySuite asset: an amount that refills by one every interval up to its maximum.
using System;
using System.Globalization;
using UnityEngine;

namespace EnergySuite
{
    public class TimeBasedValue
    {
        private const string Prefix = "EnergySuite.";

        // Time.realtimeSinceStartup at which the running refill interval began; used only while not full.
        private float intervalStart;

        public TimeValue Type { get; private set; }

        public int Amount { get; private set; }

        public int MaxAmount { get; private set; }

        public int RefillSeconds { get; private set; }

        // The only caller passes (type, minutes, seconds, 1): the refill interval as minutes and
        // seconds, then the maximum. A new value starts full.
        public TimeBasedValue(TimeValue type, int refillMinutes, int refillSeconds, int maxAmount)
        {
            Type = type;
            RefillSeconds = Math.Max(1, refillMinutes * 60 + refillSeconds);
            MaxAmount = maxAmount;
            Amount = maxAmount;
            intervalStart = Time.realtimeSinceStartup;
        }

        public bool IsFull
        {
            get { return Amount >= MaxAmount; }
        }

        // Time until the next unit is added; zero while full.
        public TimeSpan TimeLeft
        {
            get
            {
                if (IsFull)
                {
                    return TimeSpan.Zero;
                }
                double left = RefillSeconds - Math.Max(0f, Time.realtimeSinceStartup - intervalStart);
                return TimeSpan.FromSeconds(Math.Max(0.0, Math.Ceiling(left)));
            }
        }

        // Adds units; with overMax true the amount may go past the maximum (bought or rewarded units).
        public void Add(int amount, bool overMax)
        {
            Refresh();
            int total = Amount + amount;
            if (!overMax)
            {
                total = Math.Min(total, Math.Max(Amount, MaxAmount));
            }
            SetAmount(Math.Max(0, total));
        }

        public void FillValueToMax()
        {
            Refresh();
            if (Amount < MaxAmount)
            {
                SetAmount(MaxAmount);
            }
        }

        internal bool Take(int amount)
        {
            Refresh();
            if (amount < 0 || Amount < amount)
            {
                return false;
            }
            SetAmount(Amount - amount);
            return true;
        }

        // Adds every unit whose interval has passed, then raises OnAmountChanged if anything changed.
        internal void Refresh()
        {
            if (IsFull)
            {
                return;
            }
            float now = Time.realtimeSinceStartup;
            if (now < intervalStart)
            {
                // The clock went back (a restarted frame loop): keep the time already waited.
                intervalStart = now;
            }
            int added = 0;
            while (Amount + added < MaxAmount && now - intervalStart >= RefillSeconds)
            {
                added++;
                intervalStart += RefillSeconds;
            }
            if (added > 0)
            {
                SetAmount(Amount + added);
            }
        }

        private void SetAmount(int amount)
        {
            bool wasFull = IsFull;
            Amount = amount;
            if (wasFull && !IsFull)
            {
                intervalStart = Time.realtimeSinceStartup;
            }
            // Saved before the event, because a handler may remove the value and its saved copy.
            Save();
            EnergySuiteManager.RaiseAmountChanged(this);
        }

        internal void Save()
        {
            string key = Prefix + Type;
            double waited = Math.Max(0f, Time.realtimeSinceStartup - intervalStart);
            long startTicks = DateTime.UtcNow.AddSeconds(-waited).Ticks;
            PlayerPrefs.SetInt(key + ".Amount", Amount);
            PlayerPrefs.SetInt(key + ".Max", MaxAmount);
            PlayerPrefs.SetInt(key + ".Refill", RefillSeconds);
            PlayerPrefs.SetString(key + ".Start", startTicks.ToString(CultureInfo.InvariantCulture));
        }

        // Rebuilds a value saved by an earlier run; the wall-clock time since then counts toward refills.
        internal static TimeBasedValue Load(TimeValue type)
        {
            string key = Prefix + type;
            if (!PlayerPrefs.HasKey(key + ".Amount"))
            {
                return null;
            }
            TimeBasedValue value = new TimeBasedValue(type, 0, PlayerPrefs.GetInt(key + ".Refill", 1), PlayerPrefs.GetInt(key + ".Max", 0));
            value.Amount = PlayerPrefs.GetInt(key + ".Amount", 0);
            long ticks;
            if (long.TryParse(PlayerPrefs.GetString(key + ".Start", ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
            {
                double waited = Math.Max(0.0, (DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc)).TotalSeconds);
                value.intervalStart = (float)(Time.realtimeSinceStartup - waited);
            }
            return value;
        }

        internal static void DeleteSaved(TimeValue type)
        {
            string key = Prefix + type;
            foreach (string part in new[] { ".Amount", ".Max", ".Refill", ".Start" })
            {
                if (PlayerPrefs.HasKey(key + part))
                {
                    PlayerPrefs.DeleteKey(key + part);
                }
            }
        }
    }
}
