using System;

namespace alsanor.spiritbubbles.gameplay
{
    public class TrackUseBoostCommand : BaseNoAllocCommand
    {
        public void Execute(BoostType boostType)
        {
            throw new NotImplementedException("J6");
        }
    }
}
