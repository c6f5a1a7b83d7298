/*
 * Animates icons flying across the overlay: resources, counted sprites, boosts, single icons and
 * daily challenge items. The resource, curve and boost methods return a DOTween Sequence, which a
 * caller can join or wait on. The single-icon and daily challenge methods return a Unity Coroutine
 * to yield on.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
   public interface IFlyingIconOverlayEngine
   {
      /// <summary>
      /// Each resource type flies to its own target in resourceToPosition. noBounce defaults to
      /// false, so the bounce stays on unless turned off.
      /// </summary>
      Sequence AnimateResourcesSequence(ResourceCollection collection, Vector2 from,
         Dictionary<Resource.Type, Vector2> resourceToPosition, bool noBounce = false);

      /// <summary>
      /// Flies amount copies of one sprite from one point to another. Particles are off by default.
      /// </summary>
      Sequence AnimateCurveFlyingIconsSequence(int amount, Vector2 from, Vector2 to, Sprite sprite,
         bool noBounce = false, bool withParticles = false);

      Sequence AnimateBoostsSequence(List<Boost> boosts, Vector2 from, bool noBounce = false);

      Coroutine AnimateFlyingIcon(FlyingIconOverlayRoot.SingleIconAnimationType singleFlyingIconType, Sprite sprite,
         Vector2 from, Vector2 to, Quaternion startRotation, float duration, float delay = 0f);

      Coroutine AnimateDailyChallengeItem(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem,
         Vector2 from, Vector2 to);
   }
}
