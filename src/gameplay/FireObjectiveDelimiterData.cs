/*
 * Stored state of one room delimiter: whether it is open and its height.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireObjectiveDelimiterData : BehaviourData<FireObjectiveDelimiterBehaviour>
    {
        public bool isOpen;
        public float yPosition;
    }
}
