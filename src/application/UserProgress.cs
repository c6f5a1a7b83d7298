/*
 * Holds the saved progress as public fields that JsonMapper turns into the JSON stored in the
 * server bucket and back. It answers queries over that state: a city's progress by number, the
 * furthest beaten main-branch tier, and tutorial and feature flags. GetCurrentCityProgress is the
 * only method here that adds a city entry.
 */
using System.Collections.Generic;
using Alsanor.LitJSON;
using Alsanor.Services.Core.Data;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The player's saved progress: world position, tutorials and features, and one CityProgress
    /// per city keyed by the city number.
    /// </summary>
    [System.Serializable]
    public class UserProgress : ISbsDataSerializable
    {
        public WorldProgress worldProgress = new WorldProgress();
        public TutorialsProgress tutorialsProgress = new TutorialsProgress();
        public Dictionary<string, CityProgress> cityProgresses = new Dictionary<string, CityProgress>();

        public static UserProgress FromSbsData(JsonSerializedSBSData data)
        {
            return JsonMapper.ToObject<UserProgress>(data.Data);
        }

        public JsonSerializedSBSData ToSbsData()
        {
            return new JsonSerializedSBSData(JsonMapper.ToJson(this));
        }

        /// <summary>
        /// Null when the city has no saved progress.
        /// </summary>
        public CityProgress GetCityProgress(int city)
        {
            CityProgress cityProgress;
            // City keys are the decimal text of the number, so city 2 is stored under "2"; a
            // missing key leaves cityProgress null.
            cityProgresses.TryGetValue(city.ToString(), out cityProgress);
            return cityProgress;
        }

        /// <summary>
        /// The current city's progress, created empty on first use.
        /// </summary>
        public CityProgress GetCurrentCityProgress()
        {
            CityProgress cityProgress = GetCityProgress(worldProgress.currentCity);
            if (cityProgress == null)
            {
                cityProgress = new CityProgress();
                // Stored under the same key GetCityProgress reads, so later calls return this
                // instance instead of another new one.
                cityProgresses[worldProgress.currentCity.ToString()] = cityProgress;
            }
            return cityProgress;
        }

        /// <summary>
        /// The highest beaten tier of the furthest main-branch level of the furthest city; the
        /// empty path when nothing is beaten.
        /// </summary>
        public TierPath GetMaxTierPath()
        {
            TierPath max = new TierPath();
            foreach (CityProgress cityProgress in cityProgresses.Values)
            {
                foreach (KeyValuePair<string, LevelProgress> level in cityProgress.levelsProgress)
                {
                    // A key such as "001-001-005" splits into 1, 1 and 5; a key with fewer than
                    // three parts or a non-numeric part throws here.
                    string[] parts = level.Key.Split('-');
                    NodePath path = new NodePath(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
                    // Dictionary order does not matter, since each candidate is compared by
                    // ToCityAndLevel; only a strictly greater one replaces max.
                    if (path.IsOnTheMainBranch() && level.Value.highestBeatenTier > 0 && path.ToCityAndLevel() > max.nodePath.ToCityAndLevel())
                    {
                        max = new TierPath(path, level.Value.highestBeatenTier);
                    }
                }
            }
            return max;
        }

        public bool IsTutorialCompleted(string tutorialId)
        {
            return tutorialsProgress.tutorialsCompleted.Contains(tutorialId);
        }

        public void CompleteTutorial(string tutorialId)
        {
            // The check keeps each id in the list once, so repeated calls change nothing.
            if (!IsTutorialCompleted(tutorialId))
            {
                tutorialsProgress.tutorialsCompleted.Add(tutorialId);
            }
        }

        public bool IsFeatureUnlocked(string feature)
        {
            return tutorialsProgress.featuresUnlocked.Contains(feature);
        }

        public void UnlockFeature(string feature)
        {
            // As with tutorials, an already unlocked feature is not added again.
            if (!IsFeatureUnlocked(feature))
            {
                tutorialsProgress.featuresUnlocked.Add(feature);
            }
        }
    }
}
