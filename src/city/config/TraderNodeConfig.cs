using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A trader's deal: the resources and coins asked for, and the resources, coins and boosts
    /// given in return.
    /// </summary>
    [Serializable]
    public class TraderNodeConfig : BaseCityNodeConfig
    {
        public ResourceCollection resourceRequest = new ResourceCollection();
        public int coinsRequest;
        public ResourceCollection resourceReward = new ResourceCollection();
        public int coinsReward;
        public List<Boost> boostRewards = new List<Boost>();

        /// <summary>
        /// A copy, so the caller may change it without touching the config.
        /// </summary>
        public ResourceCollection GetResourceRequest()
        {
            return new ResourceCollection(resourceRequest);
        }

        /// <summary>
        /// A copy, so the caller may change it without touching the config.
        /// </summary>
        public ResourceCollection GetResourceReward()
        {
            return new ResourceCollection(resourceReward);
        }
    }
}
