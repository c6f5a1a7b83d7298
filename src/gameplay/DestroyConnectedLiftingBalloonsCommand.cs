using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Destroys the lifting balloons tied to the given nodes.
    /// </summary>
    public class DestroyConnectedLiftingBalloonsCommand : BaseNoAllocCommand
    {
        public void Execute(List<GridNodeData> gridNodes)
        {
            throw new NotImplementedException("J25");
        }
    }
}
