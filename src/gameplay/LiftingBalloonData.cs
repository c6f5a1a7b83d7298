/*
 * Data of a lifting balloon, linked to its connected grid node.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class LiftingBalloonData : BehaviourData<LiftingBalloonBehaviour>
    {
        public GridNodeData connectedGridNode;
    }
}
