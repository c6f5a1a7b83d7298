/*
 * A 2D trigger on this object watches for bubbles. For each bubble that enters while in the
 * Falling state, it dispatches the bubble's data on BubbleCollectedSignal. Other colliders and
 * bubbles in other states are ignored.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Reports the falling bubbles that drop into a cauldron below the level.
    /// </summary>
    public class CauldronsEngine : BaseEngine, ICauldronsEngine
    {
        public Signal<BubbleData> BubbleCollectedSignal { get; private set; }

        public CauldronsEngine()
        {
            BubbleCollectedSignal = new Signal<BubbleData>();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            BubbleBehaviour bubble = other.GetComponent<BubbleBehaviour>();
            // Skips colliders without a BubbleBehaviour and bubbles whose data is unset.
            if (bubble != null && bubble.data != null && bubble.data.state == BubbleState.Falling)
            {
                BubbleCollectedSignal.Dispatch(bubble.data);
            }
        }
    }
}
