using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Schedules the local notifications when the engine asks for them: lives refilled, a
    /// new daily challenge, and the retention reminders, each as NotificationsConfig
    /// sets and unless the player opted out of its reason.
    /// </summary>
    public class LocalNotificationsController : BaseController
    {
        [Inject]
        public ILocalNotificationServiceEngine _localNotificationServiceEngine { private get; set; }
        [Inject]
        public ConfigService _configService { private get; set; }
        [Inject]
        public IUserSettingsService _userSettingsService { private get; set; }
        [Inject]
        public UserDataModel _userDataModel { private get; set; }
        [Inject]
        public FeatureFlags _featureFlags { private get; set; }

        protected override void OnPostConstruct()
        {
            _localNotificationServiceEngine.OnShouldScheduleLocalNotifications.AddListener(ScheduleNotifications);
        }

        protected override void OnDeconstruct()
        {
            _localNotificationServiceEngine.OnShouldScheduleLocalNotifications.RemoveListener(ScheduleNotifications);
        }

        private void ScheduleNotifications()
        {
            // Nothing is known of the player before the user data has loaded.
            if (!_featureFlags.localNotifications || _userDataModel.inventory == null)
            {
                return;
            }
            NotificationsConfig config = _configService.GetConfig<NotificationsConfig>();
            ScheduleLivesRefilled(config);
            bool hasDailyChallenge = ScheduleDailyChallenge(config);
            int firstRetentionDays = hasDailyChallenge ? config.retentionWithDailyChallengeAfterDays : config.retentionAfterDays;
            foreach (int days in new[] { firstRetentionDays, config.secondRetentionAfterDays, config.thirdRetentionAfterDays })
            {
                Schedule(config, NotificationReason.Invalid, "NOTIFICATION_retention", InWindow(config, DateTime.Now.AddDays(days)) - DateTime.Now);
            }
        }

        /// <summary>
        /// Fires when the last missing life is back.
        /// </summary>
        private void ScheduleLivesRefilled(NotificationsConfig config)
        {
            ILivesModelReadonly livesModel = _userDataModel.GetInventory().GetLivesModel();
            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            if (!livesConfig.IsFull(livesModel))
            {
                int missingLives = livesConfig.GetLivesMax(livesModel) - livesModel.GetLives();
                TimeSpan delay = livesModel.GetNextIncrementTime() - DateTime.UtcNow
                    + TimeSpan.FromSeconds((missingLives - 1) * livesConfig.incrementTimeIntervalSeconds);
                Schedule(config, NotificationReason.LivesRefilled, "NOTIFICATION_lives_refilled", delay);
            }
        }

        /// <summary>
        /// A player who has the daily challenge is told of a new one once it refreshes, but not
        /// before the given hours away. Returns whether the player has the daily challenge.
        /// </summary>
        private bool ScheduleDailyChallenge(NotificationsConfig config)
        {
            DailyChallengeModel model = _userDataModel.inventory.GetDailyChallengeModel();
            if (!_featureFlags.dailyChallenge || !model.valid)
            {
                return false;
            }
            DateTime earliest = DateTime.Now.AddHours(config.dailyChallengeActiveAfterHours);
            DateTime time = InWindow(config, model.refreshTime > earliest ? model.refreshTime : earliest);
            Schedule(config, NotificationReason.DailyChallenge, "NOTIFICATION_daily_challenge", time - DateTime.Now);
            return true;
        }

        private void Schedule(NotificationsConfig config, NotificationReason reason, string bodyKey, TimeSpan delay)
        {
            if (delay.TotalSeconds >= config.minimumDelayInSeconds && !_userSettingsService.GetNotificationOptOutFor(reason))
            {
                _localNotificationServiceEngine.ScheduleNotification(L.Format("NOTIFICATION_title"), L.Format(bodyKey), delay);
            }
        }

        /// <summary>
        /// Moves a time outside the morning and evening windows to the start of the next window.
        /// </summary>
        private static DateTime InWindow(NotificationsConfig config, DateTime time)
        {
            if (time.Hour < config.morningStartHour)
            {
                return time.Date.AddHours(config.morningStartHour);
            }
            if (time.Hour >= config.morningEndHour && time.Hour < config.eveningStartHour)
            {
                return time.Date.AddHours(config.eveningStartHour);
            }
            if (time.Hour >= config.eveningEndHour)
            {
                return time.Date.AddDays(1).AddHours(config.morningStartHour);
            }
            return time;
        }
    }
}
