/*
 * Spawns hinge icons from hingeIconPrefab under this engine and moves them with DOTween.
 * ThrowHinge flies an icon from a point onto a bubble and returns a coroutine that callers can
 * wait on; DropHinge lets an icon fall and returns nothing. Each icon is destroyed when its tween
 * finishes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Hinge icons flying onto a bubble or falling off the level.
    /// </summary>
    public class OverlayEffectsEngine : BaseEngine, IOverlayEffectsEngine
    {
        private const float THROW_DURATION = 0.5f;
        private const float DROP_DURATION = 1f;

        public SpriteRenderer hingeIconPrefab;

        public Coroutine ThrowHinge(Vector2 origin, BubbleData targetBubble)
        {
            return StartCoroutine(ThrowHingeRoutine(origin, targetBubble));
        }

        public void DropHinge(Vector2 position)
        {
            SpriteRenderer icon = Instantiate(hingeIconPrefab, transform);
            icon.transform.position = position;
            icon.transform.DOMove(position + Vector2.down * 10f, DROP_DURATION)
                .OnComplete(() => Destroy(icon.gameObject));
        }

        private IEnumerator ThrowHingeRoutine(Vector2 origin, BubbleData targetBubble)
        {
            SpriteRenderer icon = Instantiate(hingeIconPrefab, transform);
            icon.transform.position = origin;
            // The bubble's position is read once at the start, so the icon does not follow a
            // bubble that moves during the throw.
            Vector3 target = GetBehaviourFromData<BubbleBehaviour>(targetBubble).transform.position;
            yield return icon.transform.DOMove(target, THROW_DURATION).WaitForCompletion();
            Destroy(icon.gameObject);
        }
    }
}
