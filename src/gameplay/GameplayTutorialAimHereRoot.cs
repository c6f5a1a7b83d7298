using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Tutorial overlay that shows where to aim.
    /// </summary>
    public class GameplayTutorialAimHereRoot : AnimatedModalSceneRoot
    {
    }
}
