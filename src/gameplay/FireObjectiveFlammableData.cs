/*
 * Stored state of one torch: whether its fire is lit.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireObjectiveFlammableData : BehaviourData<FireObjectiveFlammableBehaviour>
    {
        public bool isLit;
    }
}
