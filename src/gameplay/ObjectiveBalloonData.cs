/*
 * Balloon state linked to its behaviour, with a flag for reaching the top.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonData : BehaviourData<ObjectiveBalloonBehaviour>
    {
        public bool hasReachedTheTop;
    }
}
