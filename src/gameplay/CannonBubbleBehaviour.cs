using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Pooled bubble shown at the cannon, whose SetColor hands the color to its appearance
    /// component.
    /// </summary>
    public class CannonBubbleBehaviour : DataBehaviour<CannonBubbleData>
    {
        public BubbleAppearanceBehaviour appearance;

        public void SetColor(BubbleColor color)
        {
            appearance.Setup(color);
        }
    }
}
