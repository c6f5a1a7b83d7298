/*
 * Each collectible builds its own GridNodeData pointing back to itself, so it can be placed in and
 * removed from the grid.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveCollectibleData : BehaviourData<ObjectiveCollectibleBehaviour>, IGridNodeData
    {
        public GridNodeData GridNodeData { get; private set; }

        public ObjectiveCollectibleData()
        {
            GridNodeData = new GridNodeData(this);
        }
    }
}
