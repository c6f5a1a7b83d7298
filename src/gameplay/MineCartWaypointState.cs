/*
 * A waypoint's progress: not yet reached, due next, or passed.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum MineCartWaypointState
    {
        NotPassed,
        Next,
        Passed
    }
}
