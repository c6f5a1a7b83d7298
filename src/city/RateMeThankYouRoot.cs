/*
 * Thank-you modal with no result, where the close and OK buttons both simply dismiss it.
 * HandleBackButton returns false without dismissing, so back does not close it here.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class RateMeThankYouRoot : AnimatedModalSceneRoot
    {
        public Button closeButton;
        public Button okButton;

        public override void OnPostConstruct ()
        {
            closeButton.AddClickListener(HandleCloseButton);
            okButton.AddClickListener(HandleCloseButton);
        }

        void HandleCloseButton ()
        {
            this.Dismiss ();
        }

        protected override bool HandleBackButton ()
        {
            return false;
        }
    }
}
