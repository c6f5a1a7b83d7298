/*
 * When the achievements flag is on, reports achievements for owning buildings in the current
 * city's config: a first restaurant, landmark, factory and trader, plus owning every landmark.
 * Each check turns the config nodes of one kind into path strings and tests them against the keys
 * of the current city's buildingsProgress dictionary. All five checks run in one try block, so an
 * exception in one check skips the ones after it and is only logged.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Command handling the achievement report of Unlocked city buildings
    /// </summary>
    class UnlockCityBuildingsAchievementsCommand : BaseCommand
    {
        /// <summary>
        /// Only city indices 1 to 3 have an "all landmarks" achievement; other cities skip that
        /// check.
        /// </summary>
        private static readonly Dictionary<int, string> LANDMARK_ACHIEVEMENT_PER_CITY = new Dictionary<int, string>
        {
            { 1, "CgkIp9ydgucOEAIQEw" },
            { 2, "CgkIp9ydgucOEAIQFA" },
            { 3, "CgkIp9ydgucOEAIQFQ" }
        };

        [Inject]
        public UserDataModel userDataModel { private get; set; }

        [Inject]
        public CityModel cityModel { private get; set; }

        [Inject]
        public IAchievementsService achievementService { private get; set; }

        [Inject]
        public FeatureFlags featureFlags { private get; set; }

        public void Execute()
        {
            if (featureFlags.achievements)
            {
                try
                {
                    UnlockFirstRestaurantAchievement();
                    UnlockFirstLandmarkAchievement();
                    UnlockFirstFactoryAchievement();
                    UnlockFirstTraderAchievement();
                    UnlockAllCityLandmarksAchievements();
                }
                catch (Exception exception)
                {
                    SBDebug.LogError(exception);
                }
            }
        }

        private void UnlockFirstRestaurantAchievement()
        {
            // A path string counts as owned when it is a key in buildingsProgress, so its ToString
            // form must match the keys stored there.
            List<string> restaurantPaths = GetNodePathsForList(cityModel.cityConfig.restaurants);
            UnlockFirstBuildingAchievement(restaurantPaths, "CgkIp9ydgucOEAIQDw");
        }

        private void UnlockFirstFactoryAchievement()
        {
            List<string> factoryPaths = GetNodePathsForList(cityModel.cityConfig.factories);
            UnlockFirstBuildingAchievement(factoryPaths, "CgkIp9ydgucOEAIQEQ");
        }

        private void UnlockFirstTraderAchievement()
        {
            List<string> traderPaths = GetNodePathsForList(cityModel.cityConfig.traders);
            UnlockFirstBuildingAchievement(traderPaths, "CgkIp9ydgucOEAIQEg");
        }

        private void UnlockFirstLandmarkAchievement()
        {
            List<string> monumentPaths = GetNodePathsForList(cityModel.cityConfig.monuments);
            UnlockFirstBuildingAchievement(monumentPaths, "CgkIp9ydgucOEAIQEA");
        }

        private void UnlockAllCityLandmarksAchievements()
        {
            int currentCity = userDataModel.progress.worldProgress.currentCity;
            // Returns early for cities without an entry, so the lookup on the last line can't
            // throw.
            if (!LANDMARK_ACHIEVEMENT_PER_CITY.ContainsKey(currentCity))
            {
                return;
            }
            Dictionary<string, BuildingProgress> buildingsProgress =userDataModel.progress.GetCurrentCityProgress().buildingsProgress;
            List<string> monumentPaths = GetNodePathsForList(cityModel.cityConfig.monuments);
            // One missing monument is enough to stop. With an empty monuments list the loop never
            // returns, so the achievement is unlocked.
            foreach(string key in monumentPaths)
            {
                if (!buildingsProgress.ContainsKey(key))
                {
                    return;
                }
            }
            achievementService.Unlock(LANDMARK_ACHIEVEMENT_PER_CITY[currentCity]);
        }

        private void UnlockFirstBuildingAchievement(List<string> nodes, string achievementId)
        {
            Dictionary<string, BuildingProgress> buildingsProgress = userDataModel.progress.GetCurrentCityProgress().buildingsProgress;
            // Find returns null when no path is present, so a single owned building of this kind
            // is enough to unlock.
            string foundKey = nodes.Find(key => buildingsProgress.ContainsKey(key));
            if (foundKey != null)
            {
              achievementService.Unlock(achievementId);
            }
        }

        /// <summary>
        /// Keeps config order and any duplicate paths, and an empty list gives an empty result. The
        /// nodes argument must not be null.
        /// </summary>
        private List<string> GetNodePathsForList<T>(List<T> nodes) where T : BaseCityNodeConfig
        {
            List<string> paths = new List<string>();
            foreach (T node_config in nodes)
            {
                  paths.Add(node_config.path.ToString());
            }
            return paths;
        }

    }
}
