/*
 * Marks each grid node and rope whose spawn y lies above the current culling top and appends it to
 * the culling model's list for its kind, lowest first. Grid nodes are also culled through the grid
 * node engine, while ropes are only listed. Each element keeps its own linked list node.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Culls the grid nodes and ropes above the screen and lists them in PhysicsCullingModel,
    /// sorted by their spawn y.
    /// </summary>
    public class InitializeCullingCommand : BaseCommand
    {
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public LevelScrollModel _levelScrollModel { private get; set; }
        [Inject] public PhysicsCullingModel _physicsCullingModel { private get; set; }
        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }

        public void Execute()
        {
            float cullingTopY = _levelScrollModel.currentCullingTopY;

            // The comparison is strict, so an element spawned exactly at the culling top stays
            // unculled.
            List<GridNodeData> nodes = _levelModel.gridNodeList.FindAll(n => n.physicsCullingInfo.initialYPos > cullingTopY);
            // Ascending order puts the lowest element first, e.g. nodes spawned at y 12, 30 and 18
            // are appended as 12, 18, 30.
            nodes.Sort((a, b) => a.physicsCullingInfo.initialYPos.CompareTo(b.physicsCullingInfo.initialYPos));
            foreach (GridNodeData node in nodes)
            {
                _gridNodeEngine.SetIsCulled(node, true);
                // Keeping the LinkedListNode lets the element be unlinked later without searching
                // the list.
                node.physicsCullingInfo.cullingListNode = _physicsCullingModel.sortedCulledGridNodesList.AddLast(node);
            }

            List<RopeData> ropes = _levelModel.ropeList.FindAll(r => r.physicsCullingInfo.initialYPos > cullingTopY);
            ropes.Sort((a, b) => a.physicsCullingInfo.initialYPos.CompareTo(b.physicsCullingInfo.initialYPos));
            foreach (RopeData rope in ropes)
            {
                rope.physicsCullingInfo.cullingListNode = _physicsCullingModel.sortedCulledRopesList.AddLast(rope);
            }
        }
    }
}
