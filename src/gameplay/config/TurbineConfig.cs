using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// A turbine on the grid node gridNodeRef, held until the node cloggingGridNodeRef in front
    /// of its muzzle is gone; it then fires for duration seconds with force.
    /// </summary>
    [Serializable]
    public class TurbineConfig
    {
        public int gridNodeRef;
        public int cloggingGridNodeRef;
        public TurbineRotationType turbineType;
        public float duration;
        public float force;
    }
}
