/*
 * When the achievements flag is on, reads the amount of Common resources held by the city model
 * and reports one achievement once that amount reaches a fixed threshold. Any exception is logged
 * and not rethrown.
 */
using System;
using alsanor.spiritbubbles.foundation;
namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Command handling the achievement report Unlocking resource amount
    /// </summary>
    class UnlockResourceAchievementsCommand : BaseCommand
    {
        /// <summary>
        /// Inclusive threshold: exactly 10000 Common resources unlocks, 9999 does not.
        /// </summary>
        const int ACHIEVEMENT_AMOUNT_NEEDED = 10000;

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
                    UnlockResourceAchievements();
                }
                catch (Exception exception)
                {
                    SBDebug.LogError(exception);
                }
            }
        }

        private void UnlockResourceAchievements()
        {
            int resourcesAmount = cityModel.GetResources().GetAmountOfType(Resource.Type.Common);

            if (resourcesAmount >= ACHIEVEMENT_AMOUNT_NEEDED)
            {
                achievementService.Unlock("CgkIp9ydgucOEAIQHg");
            }
        }
    }
}
