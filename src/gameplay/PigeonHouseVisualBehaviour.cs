/*
 * Maps each PigeonHouseBubblePosition to one of five rope sprites and shows, hides, reparents or
 * fades that rope; it also shakes the house. PigeonHouseEngine calls SetRopeVisible to hide the
 * ropes of empty support slots.
 */
using UnityEngine;
using DG.Tweening;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The pigeon house's look: the ropes to its support bubbles and its shake.
    /// </summary>
    public class PigeonHouseVisualBehaviour : MonoBehaviour
    {
        private const float ROPE_FADE_DURATION = 0.3f;

        public SpriteRenderer topLeftRope;
        public SpriteRenderer topRightRope;
        public SpriteRenderer bottomRightRope;
        public SpriteRenderer bottomLeftRope;
        public SpriteRenderer bottomRope;

        public void SetRopeVisible(PigeonHouseBubblePosition position, bool isVisible)
        {
            GetRope(position).gameObject.SetActive(isVisible);
        }

        public void ParentRopeTo(PigeonHouseBubblePosition position, Transform parent)
        {
            // Passing true keeps the rope's world position, rotation and scale, so it does not
            // jump when its parent changes.
            GetRope(position).transform.SetParent(parent, true);
        }

        public void PlayShake()
        {
            // Shakes for 0.4 s with strength 0.1, 10 vibrations and randomness 90. The final false
            // leaves positions unsnapped to whole units.
            transform.DOShakePosition(0.4f, 0.1f, 10, 90, false);
        }

        public void PlayFadeOutRope(PigeonHouseBubblePosition position)
        {
            SpriteRenderer rope = GetRope(position);
            // Once alpha reaches 0 the rope is deactivated. Showing it again with SetRopeVisible
            // does not restore its alpha.
            rope.DOFade(0f, ROPE_FADE_DURATION).OnComplete(() => rope.gameObject.SetActive(false));
        }

        private SpriteRenderer GetRope(PigeonHouseBubblePosition position)
        {
            switch (position)
            {
                case PigeonHouseBubblePosition.TopLeft:
                    return topLeftRope;
                case PigeonHouseBubblePosition.TopRight:
                    return topRightRope;
                case PigeonHouseBubblePosition.BottomRight:
                    return bottomRightRope;
                case PigeonHouseBubblePosition.BottomLeft:
                    return bottomLeftRope;
                // Bottom, and any value outside the enum, falls back to bottomRope.
                default:
                    return bottomRope;
            }
        }
    }
}
