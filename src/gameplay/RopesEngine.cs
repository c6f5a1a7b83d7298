using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the ropes between grid nodes and brings culled ropes back into the simulation.
    /// </summary>
    public class RopesEngine : BaseEngine, IRopesEngine
    {
        public void CreateRope(RopeConfig config, RopeData rope)
        {
            throw new NotImplementedException("J25");
        }

        public void UncullRope(RopeData rope)
        {
            throw new NotImplementedException("J25");
        }
    }
}
