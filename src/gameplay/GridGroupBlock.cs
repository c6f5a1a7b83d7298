using Alsanor.Signals;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block over a group of grid nodes; it reports when they leave the grid.
    /// </summary>
    public class GridGroupBlock
    {
        private Signal<bool> _output;

        /// <summary>
        /// The group's nodes still in the grid.
        /// </summary>
        public List<GridNodeData> GridNodes { get; private set; }

        public void Setup(GridGroupConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, BubbleData> createdBubbles, Dictionary<int, ObjectiveCollectibleData> createdCollectibles)
        {
            _output = logicLineDeserializer.GetOutput(config.id);
            GridNodes = config.bubbleRefs.ConvertAll(id => createdBubbles[id].GridNodeData);
            GridNodes.AddRange(config.collectibleRefs.ConvertAll(id => createdCollectibles[id].GridNodeData));
            foreach (GridNodeData gridNode in GridNodes)
            {
                gridNode.groupsThisIsIn.Add(this);
            }
        }

        /// <summary>
        /// The group is on once its last node has left the grid.
        /// </summary>
        public void GridNodeWasDisconnected(GridNodeData gridNode)
        {
            if (GridNodes.Remove(gridNode) && GridNodes.Count == 0)
            {
                _output.Dispatch(true);
            }
        }
    }
}
