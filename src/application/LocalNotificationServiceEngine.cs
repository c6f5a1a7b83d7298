/*
 * Scheduling only adds the title to an in-memory list and writes a log line. Unity's pause
 * callback drives the cycle: going to the background dispatches the signal so listeners call
 * ScheduleNotification, and returning logs how many were kept and empties the list.
 */
using System;
using System.Collections.Generic;
using Alsanor.Signals;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Native local notifications. OnShouldScheduleLocalNotifications tells the listeners when to
    /// schedule theirs: when the app goes to the background. Coming back clears them all.
    /// </summary>
    public class LocalNotificationServiceEngine : MonoBehaviour, ILocalNotificationServiceEngine
    {
        private readonly Signal _onShouldScheduleLocalNotifications = new Signal();
        /// <summary>
        /// Holds titles only, since the body is logged but not kept; its count is what the resume
        /// log reports.
        /// </summary>
        private readonly List<string> _scheduled = new List<string>();

        public Signal OnShouldScheduleLocalNotifications
        {
            get { return _onShouldScheduleLocalNotifications; }
        }

        public void ScheduleNotification(string message, string body, TimeSpan delay)
        {
            _scheduled.Add(message);
            // The delay is truncated to whole seconds for the log, so 90.7 s shows as 90.
            Debug.Log("Local notification scheduled in " + (long)delay.TotalSeconds + " s: " + message + " - " + body);
        }

        public void RequestPermissions()
        {
            Debug.Log("Local notifications: permission requested");
        }

        /// <summary>
        /// Every pause dispatches again, so listeners schedule anew each time the app leaves the
        /// foreground.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                _onShouldScheduleLocalNotifications.Dispatch();
            }
            else
            {
                Debug.Log("Local notifications cleared: " + _scheduled.Count);
                _scheduled.Clear();
            }
        }
    }
}
