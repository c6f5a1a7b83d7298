/*
 * A modal end-of-content dialog that is dismissed through its close button, which is wired in
 * OnPostConstruct; the character images, paw, label and canvas group are not touched by this code.
 */
#pragma warning restore 01591
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class EndOfContentDialogRoot : AnimatedModalSceneRoot
    {
        public Button closeButton;
        public Image leftCharacter;
        public Image rightCharacter;
        public Image pawImage;
        public TextMeshProUGUI label;
        public CanvasGroup closeButtonCanvasGroup;

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(HandleCloseButton);
        }

        /// <summary>
        /// Returns false instead of closing. QuitDialogRoot, by contrast, dismisses itself and
        /// returns true here.
        /// </summary>
        protected override bool HandleBackButton()
        {
            return false;
        }   

        void HandleCloseButton()
        {
            Dismiss();
        }
    }
}
