using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Wraps the Helpshift support SDK: FAQ, rating feedback and the unread message count.
    /// </summary>
    public class HelpshiftService : MonoBehaviour, IHelpshiftService
    {
        public void Init()
        {
            throw new System.NotImplementedException("J37");
        }

        public void ShowFAQ()
        {
            throw new System.NotImplementedException("J37");
        }

        public void ShowRatingFeedback()
        {
            throw new System.NotImplementedException("J37");
        }

        public int GetNotificationCount()
        {
            throw new System.NotImplementedException("J37");
        }
    }
}
