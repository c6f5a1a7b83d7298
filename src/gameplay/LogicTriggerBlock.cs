using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that sends a signal at a moment of the level (start, late start, end of a shot).
    /// </summary>
    public class LogicTriggerBlock
    {
        public void Setup(LogicTriggerConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
