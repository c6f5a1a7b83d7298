using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    public class TrackEndRoundCommand : BaseNoAllocCommand
    {
        public void Execute(GameplayResultsParameters results, bool isAborted)
        {
            throw new NotImplementedException("J6");
        }
    }
}
