using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that shows an in-game tutorial when signalled.
    /// </summary>
    public class TutorialLogicBlock
    {
        public void Setup(TutorialLogicConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J29");
        }
    }
}
