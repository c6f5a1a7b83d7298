using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class UpdateScoreCommand : BaseNoAllocCommand
    {
        public void Execute(List<GridNodeData> gridNodes, ScoreEarningReason earningReason, GridNodesExplosionReason explosionReason)
        {
            throw new NotImplementedException("J23");
        }
    }
}
