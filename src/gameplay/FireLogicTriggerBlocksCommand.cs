using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Fires the level's logic trigger blocks of the given type.
    /// </summary>
    public class FireLogicTriggerBlocksCommand : BaseNoAllocCommand
    {
        public void Execute(LogicTriggerType triggerType)
        {
            throw new NotImplementedException("J25");
        }
    }
}
