using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// The map of one city. Buildings stand on level nodes and share their paths. A node's parent is
    /// the level before it on its branch; level 1 of a branch follows the branch root. The lookups
    /// return null for a path that has no node of that kind.
    /// </summary>
    [Serializable]
    public class CityConfig
    {
        public List<CityBranchRootConfig> branchRoots = new List<CityBranchRootConfig>();
        public List<LevelNodeConfig> levelNodes = new List<LevelNodeConfig>();
        public List<MonumentNodeConfig> monuments = new List<MonumentNodeConfig>();
        public List<RestaurantNodeConfig> restaurants = new List<RestaurantNodeConfig>();
        public List<RoadblockNodeConfig> roadblocks = new List<RoadblockNodeConfig>();
        public List<TraderNodeConfig> traders = new List<TraderNodeConfig>();
        public List<FactoryNodeConfig> factories = new List<FactoryNodeConfig>();

        /// <summary>
        /// Level 1 of a branch without a root config gets the empty path.
        /// </summary>
        public NodePath GetParentToNode(NodePath nodePath)
        {
            if (nodePath.level > 1)
            {
                return new NodePath(nodePath.city, nodePath.branch, nodePath.level - 1);
            }
            CityBranchRootConfig rootConfig = branchRoots.Find((rc) => rc.branch == nodePath.branch);
            return rootConfig == null ? new NodePath() : rootConfig.root;
        }

        public LevelNodeConfig GetLevelNodeConfig(NodePath nodePath)
        {
            return levelNodes.Find((config) => config.path == nodePath);
        }

        public MonumentNodeConfig GetMonumentNodeConfig(NodePath nodePath)
        {
            return monuments.Find((config) => config.path == nodePath);
        }

        public RoadblockNodeConfig GetRoadblockNodeConfig(NodePath nodePath)
        {
            return roadblocks.Find((config) => config.path == nodePath);
        }

        public RestaurantNodeConfig GetRestaurantNodeConfig(NodePath nodePath)
        {
            return restaurants.Find((config) => config.path == nodePath);
        }

        public FactoryNodeConfig GetFactoryNodeConfig(NodePath nodePath)
        {
            return factories.Find((config) => config.path == nodePath);
        }

        public TraderNodeConfig GetTraderNodeConfig(NodePath nodePath)
        {
            return traders.Find((config) => config.path == nodePath);
        }

        /// <summary>
        /// Restaurants, then roadblocks, then factories.
        /// </summary>
        public List<IBuildersDependentConfig> GetBuilderDependentConfigs()
        {
            List<IBuildersDependentConfig> configs = new List<IBuildersDependentConfig>();
            configs.AddRange(restaurants.ConvertAll((config) => (IBuildersDependentConfig)config));
            configs.AddRange(roadblocks.ConvertAll((config) => (IBuildersDependentConfig)config));
            configs.AddRange(factories.ConvertAll((config) => (IBuildersDependentConfig)config));
            return configs;
        }

        /// <summary>
        /// Throws for a path without a level node or tiers.
        /// </summary>
        public ObjectiveType GetFirstTierObjective(NodePath nodePath)
        {
            return GetLevelNodeConfig(nodePath).tiers[0].objective;
        }
    }
}
