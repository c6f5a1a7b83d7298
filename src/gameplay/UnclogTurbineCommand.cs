using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Starts the turbines whose clogging node is gone.
    /// </summary>
    public class UnclogTurbineCommand : BaseNoAllocCommand
    {
        public void Execute(List<TurbineData> turbines)
        {
            throw new NotImplementedException("J25");
        }
    }
}
