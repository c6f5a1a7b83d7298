using System;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that tracks a funnel step when signalled.
    /// </summary>
    public class TrackFunnelLogicBlock
    {
        public void Setup(TrackFunnelLogicConfig config, LogicLineDeserializer logicLineDeserializer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
