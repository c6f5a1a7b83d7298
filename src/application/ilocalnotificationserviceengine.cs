/*
 * Local notifications: NotificationReason says why a notification exists,
 * OnShouldScheduleLocalNotifications tells listeners when to schedule, and ScheduleNotification
 * queues a message and body after a delay.
 */
using System;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
   public enum NotificationReason
   {
      /// <summary>
      /// Invalid is 0, so an unset reason is never a real one.
      /// </summary>
      Invalid = 0,
      LivesRefilled,
      FactoriesFull,
      DailyChallenge
   }
   
   public interface ILocalNotificationServiceEngine
   {
      Signal OnShouldScheduleLocalNotifications { get; }

      void ScheduleNotification(string message, string body, TimeSpan delay);

      void RequestPermissions();
   }
}
