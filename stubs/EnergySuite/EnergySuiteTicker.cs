// Replaces the EnergySuite asset: the object whose Update refills values and raises the time-left events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EnergySuite
{
    public sealed class EnergySuiteTicker : MonoBehaviour
    {
        private float sinceLastSecond;

        private void Update()
        {
            // Copied, because a handler may remove a value while the loop runs.
            List<TimeBasedValue> values = EnergySuiteConfig.StoredInfo.Values.ToList();
            foreach (TimeBasedValue value in values)
            {
                value.Refresh();
            }

            sinceLastSecond += Time.deltaTime;
            if (sinceLastSecond < 1f)
            {
                return;
            }
            sinceLastSecond %= 1f;
            foreach (TimeBasedValue value in EnergySuiteConfig.StoredInfo.Values.ToList())
            {
                if (!value.IsFull)
                {
                    EnergySuiteManager.RaiseTimeLeftChanged(value);
                }
            }
        }
    }
}
