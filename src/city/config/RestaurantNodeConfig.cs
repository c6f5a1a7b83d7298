using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A restaurant is claimed once its builders are collected, and then gives its resource rewards.
    /// </summary>
    [Serializable]
    public class RestaurantNodeConfig : BaseCityNodeConfig, IBuildersDependentConfig
    {
        public string name;
        public List<BuilderLocation> builders = new List<BuilderLocation>();
        public ResourceCollection resourceRewards = new ResourceCollection();

        /// <summary>
        /// A copy, so the caller may change it without touching the config.
        /// </summary>
        public ResourceCollection GetResourceRewards()
        {
            return new ResourceCollection(resourceRewards);
        }

        public NodePath GetPath()
        {
            return path;
        }

        public List<BuilderLocation> GetBuilders()
        {
            return builders;
        }

        public BuildingType GetBuilderType()
        {
            return BuildingType.Restaurant;
        }
    }
}
