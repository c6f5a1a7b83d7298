using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of a "...GameplayTutorialPopupAnimation" scene. The popup takes its animator and
    /// destroys the root.
    /// </summary>
    public class GameplayTutorialPopupAnimationSceneRoot : SceneRoot
    {
        public TutorialSceneAnimator sceneAnimator;
    }
}
