/*
 * Entry points to an external support service: a FAQ screen, rating feedback and a pending
 * notification count.
 */
namespace alsanor.spiritbubbles
{
    public interface IHelpshiftService
    {
        void ShowFAQ();

        void ShowRatingFeedback();

        int GetNotificationCount();
    }
}
