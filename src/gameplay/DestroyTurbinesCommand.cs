using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class DestroyTurbinesCommand : BaseNoAllocCommand
    {
        public void Execute(List<TurbineData> turbines)
        {
            throw new NotImplementedException("J25");
        }
    }
}
