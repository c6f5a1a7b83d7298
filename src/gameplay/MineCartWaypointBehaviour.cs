namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a mine cart waypoint, paired with its MineCartWaypointData by the engine that creates it.
    /// </summary>
    public class MineCartWaypointBehaviour : DataBehaviour<MineCartWaypointData>
    {
    }
}
