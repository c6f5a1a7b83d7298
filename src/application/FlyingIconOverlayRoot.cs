using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Overlay scene that flies icons (resources, coins, boosts, objective items) across the
    /// screen.
    /// </summary>
    public class FlyingIconOverlayRoot : SceneRoot, IFlyingIconOverlayEngine
    {
        public enum SingleIconAnimationType
        {
            CurveFly,
            RotatingFly
        }

        public Sequence AnimateResourcesSequence(ResourceCollection collection, Vector2 from,
            Dictionary<Resource.Type, Vector2> resourceToPosition, bool noBounce = false)
        {
            throw new System.NotImplementedException("J28");
        }

        public Sequence AnimateCurveFlyingIconsSequence(int amount, Vector2 from, Vector2 to, Sprite sprite,
            bool noBounce = false, bool withParticles = false)
        {
            throw new System.NotImplementedException("J31");
        }

        public Sequence AnimateBoostsSequence(List<Boost> boosts, Vector2 from, bool noBounce = false)
        {
            throw new System.NotImplementedException("J14");
        }

        public Coroutine AnimateFlyingIcon(SingleIconAnimationType singleFlyingIconType, Sprite sprite,
            Vector2 from, Vector2 to, Quaternion startRotation, float duration, float delay = 0f)
        {
            throw new System.NotImplementedException("J24");
        }

        public Coroutine AnimateDailyChallengeItem(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem,
            Vector2 from, Vector2 to)
        {
            throw new System.NotImplementedException("J17");
        }
    }
}
