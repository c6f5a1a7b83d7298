using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that blocks the player's input while it is switched on.
    /// </summary>
    public class BlockInputSwitchBlock
    {
        public void Setup(BlockInputSwitchConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
