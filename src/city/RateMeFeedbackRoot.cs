/*
 * Modal that asks the player whether to give feedback. The OK button dismisses with GiveFeedback.
 * The close button and the back button both dismiss with NotNow.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class RateMeFeedbackRoot : AnimatedModalSceneRoot<RateMeFeedbackRoot.Result>
    {
        public Button closeButton;
        public Button okButton;

        public enum Result {
            GiveFeedback,
            NotNow
        }

        public override void OnPostConstruct ()
        {
            closeButton.AddClickListener(HandleCloseButton);
            okButton.AddClickListener(HandleFeedbackButton);
        }

        void HandleCloseButton ()
        {
            this.Dismiss (Result.NotNow);
        }

        void HandleFeedbackButton ()
        {
            this.Dismiss (Result.GiveFeedback);
        }

        /// <summary>
        /// Unlike the other rate-me dialogs, back closes this one, as NotNow, and the method
        /// returns true.
        /// </summary>
        protected override bool HandleBackButton ()
        {
            this.Dismiss (Result.NotNow);
            return true;
        }
    }
}
