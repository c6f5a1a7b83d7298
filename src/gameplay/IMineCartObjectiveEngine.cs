/*
 * Mine cart objective contract: creates waypoints from a list, creates a cart starting at one
 * waypoint, and signals each waypoint the cart reaches.
 */
using System.Collections.Generic;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IMineCartObjectiveEngine : IBaseEngine
    {
        Signal<MineCartWaypointData> MineCartReachedWaypointSignal { get; }

        void CreateWaypoints(List<MineCartObjectiveEngine.CreateWaypointVO> waypoints);
        void CreateMineCart(MineCartWaypointData startWaypoint);
    }
}
