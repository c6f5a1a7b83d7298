/*
 * Data for one hinge: its type, which picks the prefab, and the bubble it holds.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class HingeData : BehaviourData<BaseHingeBehaviour>
    {
        public HingeType hingeType;
        public BubbleData connectedBubble;
    }
}
