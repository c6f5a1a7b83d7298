using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that combines the signals wired into it.
    /// </summary>
    public class LogicNodeBlock
    {
        public void Setup(LogicNodeConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
