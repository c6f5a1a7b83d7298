/*
 * First rate-me modal. Configure picks the question text, and the three buttons map to the Yes, No
 * and Cancel results that ShowRateMeDialogCommand switches on. Back returns false without
 * dismissing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class RateMeYesNoRoot : AnimatedModalSceneRoot<RateMeYesNoRoot.Result>
    {
        public TextMeshProUGUI label;
        public Button yesButton;
        public Button noButton;
        public Button closeButton;

        /// <summary>
        /// Cancel comes only from the close button.
        /// </summary>
        public enum Result {
            Cancel,
            Yes,
            No
        }

        public override void OnPostConstruct ()
        {
            yesButton.AddClickListener(HandleYesButtonClicked);
            noButton.AddClickListener(HandleNoButtonClicked);
            closeButton.AddClickListener(HandleCloseButtonClicked);
        }

        /// <summary>
        /// ShowRateMeDialogCommand calls this through the setup callback passed to ExecuteAsync.
        /// isUpdate comes from LocalHistory and selects the update-specific question key.
        /// </summary>
        public void Configure(bool isUpdate)
        {
            if (isUpdate) {
                label.text = L.Format(LocaKeys.RATE_ME_do_you_like_update);
            } else {
                label.text = L.Format(LocaKeys.RATE_ME_do_you_like);
            }
        }

        void HandleYesButtonClicked()
        {
            this.Dismiss (Result.Yes);
        }

        void HandleNoButtonClicked()
        {
            this.Dismiss (Result.No);
        }

        void HandleCloseButtonClicked()
        {
            this.Dismiss (Result.Cancel);
        }

        protected override bool HandleBackButton ()
        {
            return false;
        }
    }
}
