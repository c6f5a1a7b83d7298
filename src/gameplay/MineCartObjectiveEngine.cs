using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the mine cart waypoints and the cart of a mine cart level.
    /// </summary>
    public class MineCartObjectiveEngine : BaseEngine, IMineCartObjectiveEngine
    {
        public struct CreateWaypointVO
        {
            public MineCartWaypointData data;
            public MineCartWaypointConfig config;
        }

        public void CreateWaypoints(List<CreateWaypointVO> waypoints)
        {
            throw new NotImplementedException("J24");
        }

        public void CreateMineCart(MineCartWaypointData startWaypoint)
        {
            throw new NotImplementedException("J24");
        }
    }
}
