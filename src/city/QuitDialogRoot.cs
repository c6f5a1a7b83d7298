/*
 * A modal quit prompt that reports its outcome as a UserAction. The close and cancel buttons both
 * dismiss with Back. The quit button records a "quit" tracking event, then dismisses with Quit.
 */
#pragma warning restore 01591
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class QuitDialogRoot : AnimatedModalSceneRoot<QuitDialogRoot.UserAction>
    {
        public Button closeButton;
        public Button cancelButton;
        public Button quitButton;

        [Inject]
        public ITrackingService _trackingService { private get; set; }

        public enum UserAction
        {
            Back,
            Quit
        }
        
        public override void OnPostConstruct()
        {
            cancelButton.AddClickListener(HandleCloseButton);
            closeButton.AddClickListener(HandleCloseButton);
            quitButton.AddClickListener(HandleQuitButton);
        }

        void HandleQuitButton() {
            _trackingService.TrackEvent("quit");
            Dismiss(UserAction.Quit);
        }

        void HandleCloseButton()
        {
            Dismiss(UserAction.Back);
        }

        /// <summary>
        /// The device back button takes the same path as the close and cancel buttons. Returning
        /// true here differs from EndOfContentDialogRoot, which returns false and stays open.
        /// </summary>
        protected override bool HandleBackButton()
        {
            HandleCloseButton();
            return true;
        }
    }
}
