using System;

namespace alsanor.spiritbubbles.gameplay
{
    public class PlayIronBubbleExplosionCommand : BaseNoAllocCommand
    {
        public void Execute(IronBubbleData ironBubble)
        {
            throw new NotImplementedException("J25");
        }
    }
}
