/*
 * Holds the per-turbine values that TurbineBehaviour reads when it connects: the rotation type,
 * flight duration, force, the grid node it is hinged to, and the one that clogs it.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class TurbineData : BehaviourData<TurbineBehaviour>
    {
        public TurbineRotationType turbineType;

        /// <summary>
        /// In seconds of fixed-step time. A negative value makes the flight last until the turbine
        /// is disconnected.
        /// </summary>
        public float duration;
        public float force;
        
        public GridNodeData connectedGridNode;
        public GridNodeData cloggingGridNode;
    }
}
