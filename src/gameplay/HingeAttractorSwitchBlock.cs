using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that makes thrown hinges aim at a grid group while it is switched on.
    /// </summary>
    public class HingeAttractorSwitchBlock
    {
        private List<GridGroupBlock> _gridGroups;
        private bool _isOn;

        public void Setup(HingeAttractorSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GridGroupBlock> gridGroups)
        {
            _gridGroups = config.gridGroupIds.ConvertAll(id => gridGroups[id]);
            logicLineDeserializer.ListenToInputs(config.id, isOn => _isOn = isOn);
        }

        /// <summary>
        /// While on, the nodes still in its groups; none while off.
        /// </summary>
        public IEnumerable<GridNodeData> GetAttractingGridNodes()
        {
            List<GridNodeData> gridNodes = new List<GridNodeData>();
            if (_isOn)
            {
                _gridGroups.ForEach(group => gridNodes.AddRange(group.GridNodes));
            }
            return gridNodes;
        }
    }
}
