using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Service to report achievements to the platform and present Game Center UI.
    /// This service checks whether the user is already logged in and only reports
    /// achievements to Social if a user is logged in.
    /// </summary>
    public class AchievementsService : MonoBehaviour, IAchievementsService
    {
        private const float DELAY_BETWEEN_UNLOCKS = 5f;

        /// <summary>The social identity service.</summary>
        public SocialIdentityService socialIdentityService;

        /// <summary>
        /// Unlocks and sends an achievement to the platform.
        /// </summary>
        /// <remarks>
        /// If the user is not logged in into the platform, it won't start any login attempt and nothing is reported.
        /// </remarks>
        public void Unlock(string id)
        {
            // On iOS the id is prefixed with the bundle identifier, so "abc" becomes
            // "<bundle>.abc". Other platforms use the id as given.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                id = string.Format("{0}.{1}", SbsEnvironment.CurrentBundleIdentifier, id);
            }

            // We are not handling any callback here. So all error responses from this method will be dropped silently.
            Action<bool> callback = delegate (bool success)
            {
                // do nothing
            };

            // No login is started here. While logged out the unlock is dropped, not queued for
            // later.
            if (IsLoggedIn())
            {
                // 100.0 marks the achievement as fully complete; partial progress is never
                // reported.
                Social.ReportProgress(id, 100.0, callback);
            }
        }

        /// <summary>
        /// Shows the achievement UI.
        /// </summary>
        public void ShowAchievementUI()
        {
            Social.ShowAchievementsUI();
        }

        private bool IsLoggedIn()
        {
            return socialIdentityService.LoginState == LoginState.LoggedIn;
        }
    }
}
