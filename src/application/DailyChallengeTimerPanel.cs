/*
 * Shows the time left until the daily challenge refresh time as a countdown label.
 */
using System;
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Countdown label to the daily challenge's refresh time, as hours:minutes:seconds.
    /// </summary>
    public class DailyChallengeTimerPanel : MonoBehaviour
    {
        public TextMeshProUGUI timerLabel;

        public void Setup(DateTime refreshTime)
        {
            UpdateTimerLabel(refreshTime.Subtract(DateTime.Now));
        }

        public void UpdateTimerLabel(TimeSpan timeRemaining)
        {
            // Hours come from TotalHours, so they can pass 24: 26 h 5 min 9 s shows as 26:05:09.
            timerLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)timeRemaining.TotalHours, timeRemaining.Minutes, timeRemaining.Seconds);
        }
    }
}
