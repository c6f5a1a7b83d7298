using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Adds the bought bubbles to the cannon's queue and to the shots left.
    /// </summary>
    public class EnqueueExtraShotsCommand : BaseNoAllocCommand
    {
        public void Execute(List<CannonBubbleData> bubbles)
        {
            throw new NotImplementedException("J27");
        }
    }
}
