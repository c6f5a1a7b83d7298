/*
 * Holds a pigeon house's support bubbles, filled one slot at a time with SetBubble, together with
 * its penaltyCounter and cameraScrollOffset values.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// A pigeon house and the grid bubbles holding it, indexed by PigeonHouseBubblePosition.
    /// </summary>
    public class PigeonHouseData : BehaviourData<PigeonHouseBehaviour>
    {
        /// <summary>
        /// Five slots, one per PigeonHouseBubblePosition value. A null slot has no bubble, and
        /// PigeonHouseEngine.CreateHouse hides that slot's rope.
        /// </summary>
        public readonly BubbleData[] connectedBubbles = new BubbleData[5];
        public int penaltyCounter;
        public float cameraScrollOffset;

        /// <summary>
        /// True while any slot is non-null; false once all five are empty.
        /// </summary>
        public bool HasValidBubble
        {
            get
            {
                foreach (BubbleData bubble in connectedBubbles)
                {
                    if (bubble != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void SetBubble(PigeonHouseBubblePosition position, BubbleData bubble)
        {
            connectedBubbles[(int)position] = bubble;
        }
    }
}
