using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that sends a signal once its torches are lit.
    /// </summary>
    public class LitFireLogicBlock
    {
        public void Setup(LitFireLogicConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, FireObjectiveFlammableData> flammables)
        {
            throw new NotImplementedException("J25");
        }

        public void CheckForTrigger()
        {
            throw new NotImplementedException("J25");
        }
    }
}
