/*
 * Claims a restaurant's rewards once. For a node with no progress yet, it creates progress whose
 * earned resources are the rewards from the restaurant config, and any second claim throws.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public class ClaimRestaurantResourcesTransaction : BaseCityTransaction
    {
        public ClaimRestaurantResourcesTransaction(NodePath nodePath, RestaurantNodeConfig restaurantConfig)
        {
            _nodePath = nodePath;
            _restaurantConfig = restaurantConfig;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
        {
            // Any progress at the node counts as already claimed, so rewards cannot be added
            // twice.
            if (cityProgress.GetBuildingProgress(_nodePath) != null)
            {
                throw new UnityException("This restaurant at " + _nodePath + " is built already! Can't claim twice.");
            }

            BuildingProgress buildingProgress = new BuildingProgress();
            // Earned resources are what a caller measuring the city's resources before and after
            // would see as the gain.
            buildingProgress.resourcesEarned.AddResourceCollection(_restaurantConfig.GetResourceRewards());
            cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
        }

        private NodePath _nodePath;
        private RestaurantNodeConfig _restaurantConfig;
    }
}
