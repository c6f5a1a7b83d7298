using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class IncrementScoreComboCommand : BaseNoAllocCommand
    {
        public void Execute(List<GridNodeData> gridNodes, GridNodesExplosionReason explosionReason)
        {
            throw new NotImplementedException("J23");
        }
    }
}
