/*
 * Holds a mine cart waypoint's editorIndex and its progress state, which
 * ObjectiveProgressController updates.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class MineCartWaypointData : BehaviourData<MineCartWaypointBehaviour>
    {
        public int editorIndex;
        public MineCartWaypointState state;
    }
}
