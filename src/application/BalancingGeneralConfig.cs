using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class BoostsBalancingConfig
    {
        public int bombRushBombCount;
    }

    /// <summary>
    /// Balancing tables. oneTimeRewards holds the rewards of tier 1 at index 0, and
    /// factoryUpgradeTiers the upgrade tiers of each factory resource type, keyed by the type name.
    /// </summary>
    [System.Serializable]
    public class BalancingGeneralConfig : IConfig
    {
        public List<LevelTierRewards> oneTimeRewards = new List<LevelTierRewards>();
        public Dictionary<string, List<FactoryUpgradeTier>> factoryUpgradeTiers = new Dictionary<string, List<FactoryUpgradeTier>>();
        public BoostsBalancingConfig boosts = new BoostsBalancingConfig();

        /// <summary>
        /// Null for a tier without one-time rewards.
        /// </summary>
        public LevelTierRewards GetOneTimeRewardsByTier(int tier)
        {
            if (tier < 1 || tier > oneTimeRewards.Count)
            {
                return null;
            }
            return oneTimeRewards[tier - 1];
        }

        public List<LevelTierRewards> GetAllRewards()
        {
            return oneTimeRewards;
        }

        public List<FactoryUpgradeTier> GetFactoryUpgradeTiers(Resource.Type type)
        {
            List<FactoryUpgradeTier> tiers;
            if (!factoryUpgradeTiers.TryGetValue(type.ToString(), out tiers))
            {
                tiers = new List<FactoryUpgradeTier>();
            }
            return tiers;
        }

        public bool IsValidFactoryUpgradeTier(int tierIndex, Resource.Type type)
        {
            return tierIndex >= 0 && tierIndex < GetFactoryUpgradeTiers(type).Count;
        }

        public FactoryUpgradeTier GetFactoryUpgradeTier(int tierIndex, Resource.Type type)
        {
            return GetFactoryUpgradeTiers(type)[tierIndex];
        }
    }
}
