using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that reacts to the objective balloon.
    /// </summary>
    public class ObjectiveBalloonTriggerLogicBlock
    {
        public void Setup(ObjectiveBalloonTriggerConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
