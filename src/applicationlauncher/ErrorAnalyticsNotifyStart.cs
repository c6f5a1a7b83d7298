/*
 * Notifies ErrorAnalytics of a new start whenever the application resumes from pause, and ignores
 * the pause itself.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.applicationlauncher
{
    public class ErrorAnalyticsNotifyStart : MonoBehaviour
    {
        private void OnApplicationPause(bool paused)
        {
            if (!paused)
            {
                Alsanor.Services.ErrorAnalytics.ErrorAnalytics.NotifyStart();
            }
        }
    }
}
