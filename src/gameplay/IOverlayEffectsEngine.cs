using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Effects drawn over the level: hinges thrown onto a bubble or dropped off it.
    /// </summary>
    public interface IOverlayEffectsEngine : IBaseEngine
    {
        Coroutine ThrowHinge(Vector2 origin, BubbleData targetBubble);
        void DropHinge(Vector2 position);
    }
}
