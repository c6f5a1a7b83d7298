using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The resource bar scene over the city: resources, coins, boosts and the daily challenge panel,
    /// counted up when rewards fly in.
    /// </summary>
    public class ResourceBarRoot : SceneRoot, IResourceBarEngine
    {
        public Camera uiCamera;
        public ResourceBarPanel resourceBarPanel;
        public DailyChallengePanel dailyChallengePanel;

        public void FreezeDisplayAmountLabels()
        {
            throw new System.NotImplementedException("J10");
        }

        public void UnfreezeDisplayAmountLabels()
        {
            throw new System.NotImplementedException("J10");
        }

        public void RefreshDailyChallengePanel()
        {
            throw new System.NotImplementedException("J17");
        }

        public Coroutine CountUpResources(ResourceCollection collection, Vector2 origin)
        {
            throw new System.NotImplementedException("J10");
        }

        public Coroutine CountUpDailyChallengeItem(GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin)
        {
            throw new System.NotImplementedException("J17");
        }

        public Coroutine CountUpCoins(int amount, Vector2 origin)
        {
            throw new System.NotImplementedException("J10");
        }

        public Coroutine CountUpBoosts(List<Boost> boosts, Vector2 origin)
        {
            throw new System.NotImplementedException("J10");
        }

        public Coroutine CountUpCoinsResourcesAndDailyChallengeItem(int coinAmount, ResourceCollection resourceCollection,
            GameplayResultsParameters.DailyChallengeItem dailyChallengeItem, Vector2 origin)
        {
            throw new System.NotImplementedException("J10");
        }

        public Camera GetCamera()
        {
            return uiCamera;
        }

        public DailyChallengePanel GetDailyChallengePanel()
        {
            return dailyChallengePanel;
        }

        public ResourceBarPanel GetResourceBarPanel()
        {
            return resourceBarPanel;
        }
    }
}
