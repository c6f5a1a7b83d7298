using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Tutorial overlay that explains the bubble swap; dismissed once the player taps the swap area.
    /// </summary>
    public class GameplayTutorialBubbleSwapRoot : AnimatedModalSceneRoot
    {
    }
}
