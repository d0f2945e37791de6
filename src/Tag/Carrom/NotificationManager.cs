using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>Schedules the phone's notice that the free reward can be collected again.</summary>
    public class NotificationManager : MonoBehaviour
    {
        public static NotificationManager Instance;

        public DateTime freeRewardNotificationTime;

        private void Awake()
        {
            Instance = this;
        }

        public void SetFreeRewardNotification(int seconds)
        {
            freeRewardNotificationTime = DateTime.Now.AddSeconds(seconds);
            Debug.Log("Free reward notification at " + freeRewardNotificationTime);
        }
    }
}
