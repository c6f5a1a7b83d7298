/*
 * Sticky bubble contract: creates one at a grid cell, then destroys it, drops it or makes it fall
 * through. It signals a snap with two grid nodes.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IStickyBubbleEngine : IBaseEngine
    {
        Signal<GridNodeData, GridNodeData> OnSnapStickyBubbleSignal { get; }

        void CreateStickyBubble(StickyBubbleData data, int gridX, int gridY);
        void DestroyStickyBubble(StickyBubbleData data);
        void DropStickyBubble(StickyBubbleData data);
        void MakeStickyBubbleFallThrough(StickyBubbleData data);
    }
}
