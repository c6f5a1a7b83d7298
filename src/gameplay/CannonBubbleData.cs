/*
 * Per-bubble cannon data: the bubble's color and a flag for whether it has been shot.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class CannonBubbleData : BehaviourData<CannonBubbleBehaviour>
	{
		public BubbleColor color;
		public bool isShot;
	}
}
