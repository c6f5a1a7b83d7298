using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class IronBubbleData : BehaviourData<IronBubbleBehaviour>, IGridNodeData
    {
        /// <summary>
        /// Set once the iron bubble has been made to fall through the level bottom.
        /// </summary>
        public bool isForcedToFall;

        public GridNodeData GridNodeData { get; private set; }

        public IronBubbleData()
        {
            GridNodeData = new GridNodeData(this);
        }
    }
}
