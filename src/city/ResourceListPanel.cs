using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A row of resource, coin and boost icons with their amounts.
    /// </summary>
    public class ResourceListPanel : MonoBehaviour
    {
        public void UpdateWithResourceTypes(List<Resource.Type> resourceTypes, IResourceDescriptionConfig resourceDescriptionConfig)
        {
            throw new NotImplementedException("J11");
        }

        /// <summary>
        /// Null when no element shows that type.
        /// </summary>
        public Transform TransformForElementOfResourceType(Resource.Type resourceType)
        {
            throw new NotImplementedException("J11");
        }

        /// <summary>
        /// The types in highlightedTypes are marked, e.g. as missing; the list may be null.
        /// </summary>
        public void UpdateWithResources(ResourceCollection resources, IResourceDescriptionConfig resourceDescriptionConfig, bool showZeroAmounts, List<Resource.Type> highlightedTypes)
        {
            throw new NotImplementedException("J14");
        }

        public void PrependCoins(int coins, ICoinsShopDescriptionsConfig coinsShopDescriptionsConfig, bool isMissing)
        {
            throw new NotImplementedException("J14");
        }

        public void UpdateWithBoosts(List<Boost> boosts, IBoostDescriptionConfig boostDescriptionConfig)
        {
            throw new NotImplementedException("J14");
        }
    }
}
