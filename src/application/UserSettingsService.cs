/*
 * Init loads every reason's flag into a dictionary once. After that, reads come from memory, and
 * each write updates memory and PlayerPrefs together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The player's notification opt-outs, one PlayerPrefs flag per reason. A reason never set is
    /// not opted out.
    /// </summary>
    public class UserSettingsService : IUserSettingsService
    {
        private const string PLAYER_PREFS_NOTIFICATION_OPT_OUT = "NOTIFICATION_OPT_OUT_";

        private readonly Dictionary<NotificationReason, bool> _notificationOptOuts = new Dictionary<NotificationReason, bool>();

        public void Init()
        {
            foreach (NotificationReason reason in Enum.GetValues(typeof(NotificationReason)))
            {
                // The key is the prefix followed by the enum name. Only a stored 1 counts as opted
                // out, so any other stored number reads as false.
                _notificationOptOuts[reason] = PlayerPrefs.GetInt(PLAYER_PREFS_NOTIFICATION_OPT_OUT + reason, 0) == 1;
            }
        }

        public bool GetNotificationOptOutFor(NotificationReason reason)
        {
            bool status;
            // A reason not in the dictionary, as before Init, leaves status at its default of
            // false.
            _notificationOptOuts.TryGetValue(reason, out status);
            return status;
        }

        public void SetNotificationOptOutFor(NotificationReason reason, bool status)
        {
            _notificationOptOuts[reason] = status;
            PlayerPrefs.SetInt(PLAYER_PREFS_NOTIFICATION_OPT_OUT + reason, status ? 1 : 0);
            // Saved at once, so the choice is written out without waiting for PlayerPrefs to save
            // on its own.
            PlayerPrefs.Save();
        }
    }
}
