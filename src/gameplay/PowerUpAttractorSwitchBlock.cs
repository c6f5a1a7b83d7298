using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that makes power-ups spawn on a grid group while it is switched on.
    /// </summary>
    public class PowerUpAttractorSwitchBlock
    {
        private List<GridGroupBlock> _gridGroups;
        private bool _isOn;

        public void Setup(PowerUpAttractorSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GridGroupBlock> gridGroups)
        {
            _gridGroups = config.gridGroupIds.ConvertAll(id => gridGroups[id]);
            logicLineDeserializer.ListenToInputs(config.id, isOn => _isOn = isOn);
        }

        /// <summary>
        /// While on, the nodes still in its groups, where spawned power-ups go first.
        /// </summary>
        public List<GridNodeData> GetAttractingGridNodes()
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
