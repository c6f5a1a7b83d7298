/*
 * Modal shown after the player says they like the game, offering rate now, later or never. The
 * later and close buttons both give AskLater, which leaves the never-ask flag untouched. Back
 * returns false without dismissing.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class RateMeYesRoot : AnimatedModalSceneRoot<RateMeYesRoot.Result>
    {
        public Button closeButton;
        public Button rateNowButton;
        public Button laterButton;
        public Button neverButton;

        /// <summary>
        /// Only Never, and RateNow on Android, lead ShowRateMeDialogCommand to set neverShowAgain.
        /// </summary>
        public enum Result {
            AskLater,
            RateNow,
            Never
        }

        public override void OnPostConstruct ()
        {
            rateNowButton.AddClickListener (HandleRateNowButtonClicked);
            neverButton.AddClickListener (HandleNeverButtonClicked);
            closeButton.AddClickListener (HandleCloseButtonClicked);
            // The later button shares the close handler, so the caller cannot tell these two
            // buttons apart.
            laterButton.AddClickListener (HandleCloseButtonClicked);
        }

        void HandleRateNowButtonClicked ()
        {
            Dismiss (Result.RateNow);
        }

        void HandleNeverButtonClicked ()
        {
            Dismiss (Result.Never);
        }

        void HandleCloseButtonClicked ()
        {
            Dismiss (Result.AskLater);
        }

        protected override bool HandleBackButton ()
        {
            return false;
        }
    }
}
