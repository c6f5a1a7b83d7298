using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Input for one level run. Rewards, overrides and the tier path default to empty objects, and
    /// the other references may be null.
    /// </summary>
    public class GameplayStartParameters
    {
        public string levelName;
        public string levelNumberText;
        /// <summary>
        /// LoadGameplayCommand checks IsValid before logging this, so it may hold an invalid path.
        /// </summary>
        public TierPath tierPath = new TierPath();
        public LevelTierRewards potentialOneTimeRewards;
        public ResourceRewards resourceRewards = new ResourceRewards();
        public LevelTierOverrides overrides = new LevelTierOverrides();
        public BuilderTierConfig builderReward;
        public string backgroundId;
        public string companionId;

        // Tracking related data
        public ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData;
    }
}
