/*
 * Serializable mine cart waypoint: its int index and its placement.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class MineCartWaypointConfig
    {
        public int index;
        public TransformConfig transform = new TransformConfig();
    }
}
