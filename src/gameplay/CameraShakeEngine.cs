/*
 * Shakes the shake target's position with a DOTween tween. The strength either scales with the
 * number of exploded grid nodes or is fixed for the pigeon house.
 */
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Shakes the shake target, harder the more grid nodes an explosion took.
    /// </summary>
    public class CameraShakeEngine : BaseEngine, ICameraShakeEngine
    {
        private const int MIN_NODES_FOR_SHAKE = 6;

        public Transform shakeTarget;

        public void ShakeWithGridNodesExploded(int gridNodesCount)
        {
            if (gridNodesCount >= MIN_NODES_FOR_SHAKE)
            {
                // Strength grows by 0.05 per node and caps at 0.5. For example, 6 nodes give 0.3,
                // and 10 or more give 0.5.
                Shake(Mathf.Min(0.05f * gridNodesCount, 0.5f));
            }
        }

        public void ShakeForPigeonHouse()
        {
            Shake(0.3f);
        }

        private void Shake(float strength)
        {
            // Completing any running tween first means a new shake starts from where the previous
            // one ends instead of piling onto it.
            shakeTarget.DOComplete();
            shakeTarget.DOShakePosition(0.3f, strength, 10, 90f, false);
        }
    }
}
