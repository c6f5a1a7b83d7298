using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that makes power-ups spawn on a grid group while it is switched on.
    /// </summary>
    public class PowerUpAttractorSwitchBlock
    {
        public void Setup(PowerUpAttractorSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GridGroupBlock> gridGroups)
        {
            throw new NotImplementedException("J25");
        }
    }
}
