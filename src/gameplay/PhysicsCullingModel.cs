using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class PhysicsCullingModel
	{
		public float lastLevelTopY = float.MinValue;

		// ropes and grid nodes that are candidates for culling (only bubbles are fully removed from collection)
		// they're sorted by initialYPos (ascending)
		public LinkedList<RopeData> sortedCulledRopesList = new LinkedList<RopeData> ();
		public LinkedList<GridNodeData> sortedCulledGridNodesList = new LinkedList<GridNodeData> ();

		public void RemoveGridNode (GridNodeData data)
		{
			// The List check skips nodes already unlinked, such as those taken off by the
			// controller's RemoveFirst; LinkedList.Remove throws for a node that belongs to no
			// list.
			if (data.physicsCullingInfo.cullingListNode != null && data.physicsCullingInfo.cullingListNode.List != null) {
				
				sortedCulledGridNodesList.Remove (data.physicsCullingInfo.cullingListNode);

				// Clearing the reference makes a repeated call a no-op.
				data.physicsCullingInfo.cullingListNode = null;
			}
		}
		public void RemoveRope (RopeData rope)
		{
			if (rope.physicsCullingInfo.cullingListNode != null && rope.physicsCullingInfo.cullingListNode.List != null) {
				sortedCulledRopesList.Remove (rope.physicsCullingInfo.cullingListNode);

				rope.physicsCullingInfo.cullingListNode = null;
			}
		}
	}
}
