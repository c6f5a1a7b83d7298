/*
 * State shared by the Begin and End state-change commands: lockCount is the nesting depth, isDirty
 * requests a rebuild, and the lists are rebuilt from the level by the outermost End.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.gameplay
{
	public class GameplayStateModel
	{
		public BubbleData activeShotBubble;
		public BubbleData lastShotBubble;
		public List<BubbleData> fallingBubbles = new List<BubbleData>();
		public List<BubbleData> onScreenBubbles = new List<BubbleData>();
		public List<BubbleData> completelyOnScreenBubbles = new List<BubbleData>();
		public HashSet<BubbleColor> completelyOnScreenColors = new HashSet<BubbleColor>();
		public List<PowerUpData> activePowerUps = new List<PowerUpData>();

		public bool isDirty;
		public int lockCount;
	}
}
