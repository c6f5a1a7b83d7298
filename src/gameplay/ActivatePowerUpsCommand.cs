using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets off the power-ups carried by the given nodes.
    /// </summary>
    public class ActivatePowerUpsCommand : BaseNoAllocCommand
    {
        public void Execute(List<GridNodeData> gridNodes, Vector2 impactPosition)
        {
            throw new NotImplementedException("J23");
        }
    }
}
