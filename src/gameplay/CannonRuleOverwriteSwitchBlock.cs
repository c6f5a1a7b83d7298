using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that stacks another cannon rule while it is switched on.
    /// </summary>
    public class CannonRuleOverwriteSwitchBlock
    {
        public void Setup(CannonRuleOverwriteSwitchConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
