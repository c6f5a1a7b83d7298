using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// A rope between two grid nodes. Both nodes list it in attachedRopes.
    /// </summary>
    public class RopeData
    {
        public List<GridNodeData> connectedGridNodes;
        public PhysicsCullingInfo<RopeData> physicsCullingInfo = new PhysicsCullingInfo<RopeData>();
    }
}
