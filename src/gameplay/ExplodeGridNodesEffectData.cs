/*
 * Carries the grid nodes of one explosion together with the reason they exploded, both set once in
 * the constructor.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class ExplodeGridNodesEffectData
    {
        /// <summary>
        /// Holds the caller's list object itself, so later changes to that list show here too.
        /// </summary>
        public readonly List<GridNodeData> gridNodes;
        public readonly GridNodesExplosionReason explosionReason;

        public ExplodeGridNodesEffectData(List<GridNodeData> gridNodes, GridNodesExplosionReason explosionReason)
        {
            this.gridNodes = gridNodes;
            this.explosionReason = explosionReason;
        }
    }
}
