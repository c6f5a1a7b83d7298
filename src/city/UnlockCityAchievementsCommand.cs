/*
 * When the achievements feature flag is on, reports level-milestone achievements and then mastery
 * achievements for the current city. Both steps share one try block, so an exception in the level
 * step skips the mastery step and is only logged. Every unlock is a call on the injected
 * IAchievementsService. Nothing here records which ids were already sent, so each run reports them
 * again.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{

    /// <summary>
    /// Command that handles the tasks regarding Unlocking Cities and levels
    /// </summary>
    class UnlockCityAchievementsCommand : BaseCommand
    {
        /// Dictionary of level id and the corresponding achievement id

        static Dictionary<string, string> LEVEL_ACHIEVEMENT_NODE_PATH = new Dictionary<string, string>
        {
            { "001-001-001", "CgkIp9ydgucOEAIQBg"},
            { "001-001-010", "CgkIp9ydgucOEAIQBw"},
            { "001-001-020", "CgkIp9ydgucOEAIQCA"},
            { "001-001-030", "CgkIp9ydgucOEAIQCQ"},
            { "001-001-040", "CgkIp9ydgucOEAIQCg"},
            { "001-001-050", "CgkIp9ydgucOEAIQCw"},
            { "001-001-060", "CgkIp9ydgucOEAIQDA"},
            { "001-001-070", "CgkIp9ydgucOEAIQDQ"},
            { "001-001-080", "CgkIp9ydgucOEAIQDg"},
            { "002-001-021", "CgkIp9ydgucOEAIQIA"}
        };

        /// Dictionary of city index to the mastery achievement id
        static Dictionary<int, string> MASTERY_ACHIEVEMENT_FOR_CITY = new Dictionary<int, string> {
            { 1, "CgkIp9ydgucOEAIQFw" },
            { 2, "CgkIp9ydgucOEAIQGA" },
            { 3, "CgkIp9ydgucOEAIQGQ" }
        };

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public ContentService _contentService { private get; set; }

        [Inject]
        public IAchievementsService achievementService { private get; set; }

        [Inject]
        public FeatureFlags _featureFlags { private get; set; }

        public void Execute()
        {
            if (_featureFlags.achievements)
            {
                try
                {
                    UnlockLevelAchievements();
                    UnlockMasteryAchievements();
                }
                catch (Exception exception)
                {
                    SBDebug.LogError(exception);
                }
            }
        }

        private void UnlockLevelAchievements()
        {
            // Every city's progress is scanned, so a milestone level reached in any city unlocks
            // its achievement. The same id is reported once for each city that contains that level
            // key.
            foreach (KeyValuePair<string, CityProgress> pair in _userDataModel.progress.cityProgresses)
            {
                CityProgress level = pair.Value;

                foreach (KeyValuePair<string, string> store in LEVEL_ACHIEVEMENT_NODE_PATH)
                {
                    // Only the presence of the level key counts as reached; the stored progress
                    // value is not checked.
                    if (level.levelsProgress.ContainsKey(store.Key))
                    {
                        // Indexing the table with store.Key returns store.Value.
                        achievementService.Unlock(LEVEL_ACHIEVEMENT_NODE_PATH[store.Key]);
                    }
                }
            }
        }

        private void UnlockMasteryAchievements()
        {
            int currentCity = _userDataModel.progress.worldProgress.currentCity;
            int masteredLevels = _userDataModel.progress.GetCurrentCityProgress().CountMasteredLevels();
            // The mastered count comes from the current city's progress, but the total comes from
            // the content config at index currentCity. Both must refer to the same city.
            int levelsSum = _contentService.GetWorldCities().GetCityContentForIndex(currentCity).GetWorldCityConfig().levelNodeCount;

            // Fires as soon as the current city has at least one mastered level.
            if (masteredLevels > 0)
            {
                achievementService.Unlock("CgkIp9ydgucOEAIQFg");
            }

            // Needs an exact match. For example, city 2 with 30 level nodes and 30 mastered levels
            // unlocks city 2's id. City 4 has no table entry, so it unlocks nothing even when
            // fully mastered.
            if (masteredLevels == levelsSum && MASTERY_ACHIEVEMENT_FOR_CITY.ContainsKey(currentCity))
            {
                achievementService.Unlock(MASTERY_ACHIEVEMENT_FOR_CITY[currentCity]);
            }
        }
    }
}
