/*
 * Sits on the balloon's bottom sensor and reports each bubble entering it to the balloon, choosing
 * the signal by the collider's tag: plain, iron or sticky.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class PassedBubblesSensorBehaviour : MonoBehaviour
    {
        public ObjectiveBalloonBehaviour objectiveBalloon;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag(Tags.BUBBLE))
            {
                // The colliding object must carry the behaviour matching its tag, since its data
                // is read straight away.
                var bubbleBehaviour = collision.GetComponent<BubbleBehaviour>();
                objectiveBalloon.bubbleEntersBottomSensorSignal.Dispatch(bubbleBehaviour.data,
                    objectiveBalloon.data);
            }

            // The checks are separate ifs, so an object whose tag matches none of them is ignored.
            if (collision.CompareTag(Tags.IRON_BUBBLE))
            {
                var ironBubbleBehaviour = collision.GetComponent<IronBubbleBehaviour>();
                objectiveBalloon.ironBubbleEnterBottomSensorSignal.Dispatch(ironBubbleBehaviour.data,
                    objectiveBalloon.data);
            }

            if (collision.CompareTag(Tags.STICKY_BUBBLE))
            {
                var stickyBubbleBehaviour = collision.GetComponent<StickyBubbleBehaviour>();
                objectiveBalloon.stickyBubbleEnterBottomSensorSignal.Dispatch(stickyBubbleBehaviour.data,
                    objectiveBalloon.data);
            }
        }
    }
}
