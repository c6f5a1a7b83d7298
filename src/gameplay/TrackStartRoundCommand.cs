using System;

namespace alsanor.spiritbubbles.gameplay
{
    public class TrackStartRoundCommand : BaseNoAllocCommand
    {
        public void Execute()
        {
            throw new NotImplementedException("J6");
        }
    }
}
