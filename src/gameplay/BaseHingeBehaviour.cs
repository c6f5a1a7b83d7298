/*
 * Abstract base for hinge components bound to HingeData that attach to a bubble and detach from
 * it.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
    public abstract class BaseHingeBehaviour : DataBehaviour<HingeData>
    {

        public abstract void ConnectBubble(BubbleBehaviour bubble);

        public abstract void Disconnect();
    }
}
