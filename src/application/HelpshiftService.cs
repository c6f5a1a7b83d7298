/*
 * Every method forwards straight to the HelpshiftSdk singleton. Init installs the SDK with the
 * key, domain and app id constants and leaves a debug breadcrumb.
 */
using Helpshift;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Wraps the Helpshift support SDK: FAQ, rating feedback and the unread message count.
    /// </summary>
    public class HelpshiftService : MonoBehaviour, IHelpshiftService
    {
        private const string API_KEY = "YOUR_HELPSHIFT_API_KEY";
        private const string DOMAIN = "example.helpshift.com";
        private const string APP_ID = "YOUR_HELPSHIFT_APP_ID";

        public void Init()
        {
            HelpshiftSdk.getInstance().install(API_KEY, DOMAIN, APP_ID);
            SBDebug.AddBreadcrumb("Setup Helpshift");
        }

        public void ShowFAQ()
        {
            HelpshiftSdk.getInstance().showFAQs();
        }

        public void ShowRatingFeedback()
        {
            // Rating feedback opens a support conversation instead of a separate rating screen.
            HelpshiftSdk.getInstance().showConversation();
        }

        public int GetNotificationCount()
        {
            return HelpshiftSdk.getInstance().getNotificationCount(false);
        }
    }
}
