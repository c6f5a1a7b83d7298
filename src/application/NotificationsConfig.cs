/*
 * Timing settings for local notifications: a minimum delay, default throttling, retention
 * reminders after set numbers of days, and daily challenge thresholds. It also holds the morning
 * and evening hour windows and the number of levels beaten before asking for iOS notification
 * permission.
 */
using System;
using alsanor.spiritbubbles.city;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class NotificationsConfig : IConfig
    {
        public int minimumDelayInSeconds = 60;
        /// <summary>
        /// 1440 minutes is 24 hours.
        /// </summary>
        public int defaultThrottlingInMinutes = 1440;
        public int retentionAfterDays = 3;
        public int retentionWithDailyChallengeAfterDays = 7;
        public int secondRetentionAfterDays = 13;
        public int thirdRetentionAfterDays = 30;
        public int dailyChallengeActiveAfterHours = 48;
        public int dailyChallengeMinItemsForNotification = 4;
        public int morningStartHour = 10;
        public int morningEndHour = 13;
        public int eveningStartHour = 18;
        public int eveningEndHour = 22;
        public int levelsBeatenForIOSPermissionsRequest = 5;
    }
}
