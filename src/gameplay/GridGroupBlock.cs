using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block over a group of grid nodes; it reports when they leave the grid.
    /// </summary>
    public class GridGroupBlock
    {
        public void Setup(GridGroupConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, BubbleData> createdBubbles, Dictionary<int, ObjectiveCollectibleData> createdCollectibles)
        {
            throw new NotImplementedException("J25");
        }

        public void GridNodeWasDisconnected(GridNodeData gridNode)
        {
            throw new NotImplementedException("J25");
        }
    }
}
