/*
 * Stores a per-reason notification opt-out flag that is read and written by NotificationReason.
 * Init is provided for setup.
 */
namespace alsanor.spiritbubbles.application
{
   public interface IUserSettingsService
   {
      void Init();

      bool GetNotificationOptOutFor(NotificationReason reason);

      void SetNotificationOptOutFor(NotificationReason reason, bool status);
   }
}
