using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class MineCartObjectiveModel
    {
        /// <summary>
        /// Sorted by editorIndex once built.
        /// </summary>
        public List<MineCartWaypointData> waypoints = new List<MineCartWaypointData>();
        public int nextWaypointIndex;
    }
}
