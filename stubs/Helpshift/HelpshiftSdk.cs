// Stand-in for the Helpshift support SDK: it installs, shows nothing and counts no unread messages.
using UnityEngine;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static readonly HelpshiftSdk _instance = new HelpshiftSdk();

        public static HelpshiftSdk getInstance()
        {
            return _instance;
        }

        public bool IsInstalled { get; private set; }

        public void install(string apiKey, string domainName, string appId)
        {
            IsInstalled = true;
            Debug.Log("Helpshift: installed for " + appId);
        }

        public void showFAQs()
        {
            Debug.Log("Helpshift: FAQs (nothing shown)");
        }

        public void showConversation()
        {
            Debug.Log("Helpshift: conversation (nothing shown)");
        }

        public int getNotificationCount(bool isAsync)
        {
            // Always 0, and isAsync is ignored, unlike the SDK's unread message count.
            return 0;
        }
    }
}
