using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates, drops and destroys the iron bubbles.
    /// </summary>
    public class IronBubbleEngine : BaseEngine, IIronBubbleEngine
    {
        public void CreateIronBubble(IronBubbleData data, int gridX, int gridY)
        {
            throw new NotImplementedException("J25");
        }

        public void DestroyIronBubble(IronBubbleData data)
        {
            throw new NotImplementedException("J25");
        }

        public void DropIronBubble(IronBubbleData data)
        {
            throw new NotImplementedException("J25");
        }

        public void MakeIronBubbleFallThrough(IronBubbleData data)
        {
            throw new NotImplementedException("J25");
        }
    }
}
