/*
 * Wraps EnergySuite's time-based values for the game: a regular energy counter and a timed
 * infinite-energy value. One scene instance sets the static Instance in Awake and, while enabled,
 * listens to EnergySuiteManager.OnAmountChanged. When regular energy reaches full it raises the
 * static onEnergyFull event, and when the infinite value fills it removes that value. Starting
 * infinite energy registers the value, spends its unit and fills regular energy to max.
 */
using EnergySuite;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    public class EnergyManager : MonoBehaviour
    {
        public static EnergyManager Instance;

        /// <summary>
        /// While false, OnInfinateEnegryTimeSpanOver does nothing; it is false only during
        /// OnInitializeInfinateEnergy, so a call reaching it mid-setup cannot remove the value
        /// being created.
        /// </summary>
        bool isInfinateEnergyInitialized = true;

        #region Events
        public delegate void OnEnergyFull();
        public static event OnEnergyFull onEnergyFull;
        #endregion

        private void OnEnable()
        {
            EnergySuiteManager.OnAmountChanged += OnAmountChange;
        }

        private void OnDisable()
        {
            EnergySuiteManager.OnAmountChanged -= OnAmountChange;
        }

        private void Awake()
        {
            Instance = this;
        }

        public void OnInitializeInfinateEnergy(int minutesOfTimeSpan, int secondsOfTimeSpan)
        {
            isInfinateEnergyInitialized = false;
            EnergySuiteConfig.AddStoredInfo(TimeValue.Infinate_Energy, new TimeBasedValue(TimeValue.Infinate_Energy, minutesOfTimeSpan, secondsOfTimeSpan, 1));
            EnergySuiteManager.OnAddValue(EnergySuiteConfig.StoredInfo[TimeValue.Infinate_Energy]);
            // Spending the unit leaves the value not full; OnAmountChange treats it filling again
            // as the end of the time span.
            EnergySuiteManager.Use(TimeValue.Infinate_Energy, 1);
            OnMaxEnergy();
            isInfinateEnergyInitialized = true;
        }

        public void OnInfinateEnegryTimeSpanOver()
        {
            if (isInfinateEnergyInitialized)
            {
                // Removing it from both the config and the manager makes IsInfinateEnergyOn false,
                // so OnUseEnergy charges regular energy again.
                EnergySuiteConfig.StoredInfo.Remove(TimeValue.Infinate_Energy);
                EnergySuiteManager.OnRemoveValue(TimeValue.Infinate_Energy);
                RaiseOnEnergyFull();
            }
        }

        public bool IsInfinateEnergyOn()
        {
            return EnergySuiteConfig.IsTimeValuePresentInInfo(TimeValue.Infinate_Energy);
        }

        public void OnAddEnergy()
        {
            OnAddEnergy(1);
        }

        public void OnAddEnergy(int energy)
        {
            EnergySuiteConfig.StoredInfo[TimeValue.Energy].Add(energy, true);
        }

        public bool IsEnergyFull()
        {
            return EnergySuiteManager.IsFull(TimeValue.Energy);
        }

        public bool IsInfinateEnergyFull()
        {
            return EnergySuiteConfig.IsValueFull(TimeValue.Infinate_Energy);
        }

        public int GetCurrentAmount()
        {
            return EnergySuiteManager.GetAmount(TimeValue.Energy);
        }

        public int GetMaxAmount()
        {
            return EnergySuiteManager.GetMaxAmount(TimeValue.Energy);
        }

        public bool OnUseEnergy()
        {
            // While infinite energy is on, use succeeds without spending any regular energy.
            if (IsInfinateEnergyOn())
            {
                return true;
            }
            return EnergySuiteManager.Use(TimeValue.Energy, 1);
        }

        void OnMaxEnergy()
        {
            EnergySuiteConfig.StoredInfo[TimeValue.Energy].FillValueToMax();
        }


        /// <summary>
        /// Energy changes are checked against regular fullness; infinite-energy changes are checked
        /// against that value's own fullness.
        /// </summary>
        void OnAmountChange(int amount, TimeBasedValue timeBasedValue)
        {
            switch (timeBasedValue.Type)
            {
                case TimeValue.Energy:
                    {
                        if (IsEnergyFull())
                        {
                            RaiseOnEnergyFull();
                        }
                        break;
                    }
                case TimeValue.Infinate_Energy:
                    {
                        if (IsInfinateEnergyFull())
                        {
                            OnInfinateEnegryTimeSpanOver();
                        }
                        break;
                    }
            }

        }

        public static void RaiseOnEnergyFull()
        {
            // The event is null when nothing has subscribed.
            if (onEnergyFull != null)
                onEnergyFull();
        }
    }
}
