/*
 * On gameplay end, reports one achievement when the cannon has no shots left and the achievements
 * flag is on. Exceptions, including a null results object or a null cannonResults, are logged and
 * not rethrown.
 */
using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Command handling the achievement report for Unlocking when gameplay ends with 0 throws
    /// </summary>
    class UnlockZeroMovesAchievementsCommand : BaseCommand
    {
        [Inject]
        public IAchievementsService achievementService { private get; set; }

        [Inject]
        public FeatureFlags featureFlags { private get; set; }

        public void Execute(GameplayResultsParameters gameplayResultsParameters)
        {
            if (featureFlags.achievements)
            {
                try
                {
                    UnlockZeroMovesLeftAchievement(gameplayResultsParameters);
                }
                catch (Exception exception)
                {
                    SBDebug.LogError(exception);
                }
            }
        }

        private void UnlockZeroMovesLeftAchievement(GameplayResultsParameters gameplayResultsParameters)
        {
            // Only exactly zero counts. Any other shotsLeft value, including a negative one, does
            // not unlock.
            if(gameplayResultsParameters.cannonResults.shotsLeft == 0)
            {
                achievementService.Unlock("CgkIp9ydgucOEAIQGg");
            }
        }
    }
}
