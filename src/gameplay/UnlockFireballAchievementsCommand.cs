/*
 * Reports a single fixed achievement each time it runs while the achievements flag is on, with no
 * other condition.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Command handling the achievement report Unlocking fireball
    /// </summary>
    public class UnlockFireballAchievementsCommand : BaseNoAllocCommand
    {

        [Inject]
        public IAchievementsService achievementService { private get; set; }

        [Inject]
        public FeatureFlags featureFlags { private get; set; }

        /// <summary>
        /// Unlike the other achievement commands here, this one has no try/catch, so an exception
        /// from the service reaches the caller.
        /// </summary>
        public void Execute()
        {
            if (featureFlags.achievements)
            {
                UnlockFireballAchievements();
            }
        }

        private void UnlockFireballAchievements()
        {
            achievementService.Unlock("CgkIp9ydgucOEAIQHw");
        }
    }
}
