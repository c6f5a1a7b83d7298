/*
 * Modal debug screen for A/B tests that closes when its dismiss button is pressed.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsABTestsRoot : ModalSceneRoot
    {
        public Button dismissButton;

        void Start()
        {
            dismissButton.onClick.AddListener(Dismiss);
        }
    }
}
