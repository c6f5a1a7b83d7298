/*
 * Iron bubble contract: creates one at a grid cell, then destroys it, drops it, makes it fall
 * through or explodes it, each by its data.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IIronBubbleEngine : IBaseEngine
    {
        void CreateIronBubble(IronBubbleData data, int gridX, int gridY);
        void DestroyIronBubble(IronBubbleData data);
        void DropIronBubble(IronBubbleData data);
        void MakeIronBubbleFallThrough(IronBubbleData data);
        void PlayIronBubbleExplosion(IronBubbleData data);
    }
}
