using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Tutorial overlay that shows where to aim; its close button dismisses it.
    /// </summary>
    public class GameplayTutorialAimHereRoot : AnimatedModalSceneRoot
    {
        public Button closeButton;

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(Dismiss);
        }
    }
}
