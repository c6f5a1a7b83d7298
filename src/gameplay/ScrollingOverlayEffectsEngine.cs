/*
 * Supplies the objective icon sprites and converts world points to screen points through the
 * gameplay camera, so overlay effects can fly between world objects and objectiveTarget. It also
 * pulses objectiveTarget when an objective completes, and spawns released helicopters under this
 * engine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The sprites and screen points the flying objective icons use.
    /// </summary>
    public class ScrollingOverlayEffectsEngine : BaseEngine, IScrollingOverlayEffectsEngine
    {
        private const float OBJECTIVE_COMPLETE_SCALE = 1.5f;
        private const float OBJECTIVE_COMPLETE_DURATION = 1.5f;

        public Sprite objectiveCollectibleSprite;
        public Sprite goldenHingeSprite;
        public Transform objectiveTarget;
        public Transform releasedHelicopterPrefab;

        [Inject]
        public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

        public Sprite GetObjectiveCollectibleSprite()
        {
            return objectiveCollectibleSprite;
        }

        public Sprite GetGoldenHingeSprite()
        {
            return goldenHingeSprite;
        }

        public Vector2 WorldToScreenPoint(Vector2 worldPosition)
        {
            // Returns screen coordinates in pixels; the depth that Camera.WorldToScreenPoint
            // returns is dropped when the result converts to Vector2.
            return _gameplayCameraEngine.GetCamera().WorldToScreenPoint(worldPosition);
        }

        public Vector2 GetObjectiveTargetScreenPosition()
        {
            return WorldToScreenPoint(objectiveTarget.position);
        }

        /// <summary>
        /// The objective target swells and settles again, in real time.
        /// </summary>
        public Coroutine PlayObjectiveCompleteAnimation()
        {
            return StartCoroutine(ObjectiveCompleteRoutine());
        }

        private IEnumerator ObjectiveCompleteRoutine()
        {
            // Grows to 1.5 over the first 0.75 s, then shrinks back to 1 over the next 0.75 s.
            // SetUpdate(true) uses unscaled time, so the pulse still plays while Time.timeScale is
            // 0.
            yield return DOTween.Sequence().SetUpdate(true)
                .Insert(0f, objectiveTarget.DOScale(OBJECTIVE_COMPLETE_SCALE, OBJECTIVE_COMPLETE_DURATION / 2f))
                .Insert(OBJECTIVE_COMPLETE_DURATION / 2f, objectiveTarget.DOScale(1f, OBJECTIVE_COMPLETE_DURATION / 2f))
                .WaitForCompletion();
        }

        public void ReleaseHelicopter(Vector2 position)
        {
            Transform helicopter = Instantiate(releasedHelicopterPrefab, transform);
            // Parented to this engine; only its position is set here.
            helicopter.position = position;
        }
    }
}
