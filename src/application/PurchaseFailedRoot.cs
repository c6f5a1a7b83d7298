/*
 * Purchase-failed modal closed by its dismiss button. HandleBackButton returns false for every
 * back press instead of using the base handling.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class PurchaseFailedRoot : AnimatedModalSceneRoot
    {
        public Button dismissButton;

        public override void OnPostConstruct()
        {
            dismissButton.AddClickListener(Dismiss);
        }

        protected override bool HandleBackButton()
        {
            return false;
        }
    }
}
