using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IMineCartObjectiveEngine : IBaseEngine
    {
        void CreateWaypoints(List<MineCartObjectiveEngine.CreateWaypointVO> waypoints);
        void CreateMineCart(MineCartWaypointData startWaypoint);
    }
}
