/*
 * Drives the resource bar display. Amount labels can be frozen and unfrozen, and count-up
 * animations start at a screen origin and return Coroutines to yield on. The camera and both
 * panels are exposed for callers that position things against them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
   public interface IResourceBarEngine
   {
      /// <summary>
      /// Freeze and unfreeze form a pair, so each freeze needs a matching unfreeze.
      /// </summary>
      void FreezeDisplayAmountLabels();

      void UnfreezeDisplayAmountLabels();

      void RefreshDailyChallengePanel();

      Coroutine CountUpResources(ResourceCollection collection, Vector2 origin);

      Coroutine CountUpDailyChallengeItem(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem,
         Vector2 origin);

      Coroutine CountUpCoins(int amount, Vector2 origin);

      Coroutine CountUpBoosts(List<Boost> boosts, Vector2 origin);

      /// <summary>
      /// Counts up coins, resources and a daily challenge item in one call, all from the same
      /// origin.
      /// </summary>
      Coroutine CountUpCoinsResourcesAndDailyChallengeItem(int coinAmount, ResourceCollection resourceCollection,
         GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin);

      Camera GetCamera();

      DailyChallengePanel GetDailyChallengePanel();

      ResourceBarPanel GetResourceBarPanel();
   }
}
