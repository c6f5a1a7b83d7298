using System;
using Alsanor.Signals;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Native local notifications. OnShouldScheduleLocalNotifications tells the listeners when to
    /// schedule theirs.
    /// </summary>
    public class LocalNotificationServiceEngine : MonoBehaviour, ILocalNotificationServiceEngine
    {
        private readonly Signal _onShouldScheduleLocalNotifications = new Signal();

        public Signal OnShouldScheduleLocalNotifications
        {
            get { return _onShouldScheduleLocalNotifications; }
        }

        public void ScheduleNotification(string message, string body, TimeSpan delay)
        {
            throw new NotImplementedException("J37");
        }

        public void RequestPermissions()
        {
            throw new NotImplementedException("J37");
        }
    }
}
