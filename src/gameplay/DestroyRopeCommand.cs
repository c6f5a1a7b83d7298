/*
 * Unlinks a rope from both nodes it joins, from the level's rope list and from physics culling.
 * Only then does the ropes engine destroy it.
 */
namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Destroys a rope and removes it from the attachedRopes and ropeConnectedNodes of both its nodes.
    /// </summary>
    public class DestroyRopeCommand : BaseNoAllocCommand
    {
        [Inject] public IRopesEngine _ropesEngine { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public PhysicsCullingModel _physicsCullingModel { private get; set; }

        public void Execute(RopeData rope)
        {
            // Indexes 0 and 1 are the rope's two ends. Each end is removed from the other's
            // ropeConnectedNodes, which ConnectivityFloodFill follows, so the two nodes stop
            // counting as linked through this rope.
            GridNodeData first = rope.connectedGridNodes[0];
            GridNodeData second = rope.connectedGridNodes[1];
            first.attachedRopes.Remove(rope);
            second.attachedRopes.Remove(rope);
            first.ropeConnectedNodes.Remove(second);
            second.ropeConnectedNodes.Remove(first);
            _levelModel.ropeList.Remove(rope);
            _physicsCullingModel.RemoveRope(rope);

            _ropesEngine.DestroyRope(rope);
        }
    }
}
