/*
 * Sticky bubble data that creates its own grid node at construction and passes itself to it.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class StickyBubbleData : BehaviourData<StickyBubbleBehaviour>, IGridNodeData
	{
		public GridNodeData GridNodeData { get; private set; }

		public StickyBubbleData()
		{
			GridNodeData = new GridNodeData(this);
		}
	}
}
