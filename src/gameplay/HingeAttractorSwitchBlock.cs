using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that makes thrown hinges aim at a grid group while it is switched on.
    /// </summary>
    public class HingeAttractorSwitchBlock
    {
        public void Setup(HingeAttractorSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GridGroupBlock> gridGroups)
        {
            throw new NotImplementedException("J25");
        }

        public IEnumerable<GridNodeData> GetAttractingGridNodes()
        {
            throw new NotImplementedException("J25");
        }
    }
}
