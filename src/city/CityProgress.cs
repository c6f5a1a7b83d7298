using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// One city's save. Levels and buildings are keyed by NodePath.ToString(). The resources are
    /// the gathered ones plus what the buildings earned, minus what they cost; the sum is cached
    /// until InvalidateCachedResources.
    /// </summary>
    [Serializable]
    public class CityProgress : ICityProgressReadonly
    {
        public Dictionary<string, LevelProgress> levelsProgress = new Dictionary<string, LevelProgress>();
        public Dictionary<string, BuildingProgress> buildingsProgress = new Dictionary<string, BuildingProgress>();
        public ResourceCollection gatheredResources = new ResourceCollection();

        private const int TIERS_PER_LEVEL = 3;

        private ResourceCollection _cachedResources;

        public LevelProgress GetLevelProgress(NodePath nodePath)
        {
            LevelProgress levelProgress;
            levelsProgress.TryGetValue(nodePath.ToString(), out levelProgress);
            return levelProgress;
        }

        public BuildingProgress GetBuildingProgress(NodePath nodePath)
        {
            BuildingProgress buildingProgress;
            buildingsProgress.TryGetValue(nodePath.ToString(), out buildingProgress);
            return buildingProgress;
        }

        public void SetBuildingProgress(NodePath nodePath, BuildingProgress buildingProgress)
        {
            buildingsProgress[nodePath.ToString()] = buildingProgress;
        }

        /// <summary>
        /// A copy of the cached sum, so the caller may change it.
        /// </summary>
        public ResourceCollection GetResources()
        {
            if (_cachedResources == null)
            {
                ResourceCollection resources = new ResourceCollection(gatheredResources);
                foreach (BuildingProgress buildingProgress in buildingsProgress.Values)
                {
                    resources.AddResourceCollection(buildingProgress.resourcesEarned);
                    resources.SubtractCollection(buildingProgress.resourcesSpent);
                }
                _cachedResources = resources;
            }
            return new ResourceCollection(_cachedResources);
        }

        public void InvalidateCachedResources()
        {
            _cachedResources = null;
        }

        /// <summary>
        /// Levels with every tier beaten. Progress holds no config, so a level counts once its
        /// highest beaten tier reaches the tier count every level of the content has.
        /// </summary>
        public int CountMasteredLevels()
        {
            int mastered = 0;
            foreach (LevelProgress levelProgress in levelsProgress.Values)
            {
                if (levelProgress.highestBeatenTier >= TIERS_PER_LEVEL)
                {
                    mastered++;
                }
            }
            return mastered;
        }
    }
}
