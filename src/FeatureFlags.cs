/*
 * Each flag property is worked out again on every read, so a change to a debug override or to the
 * loaded config shows at once, as nothing is cached. A flag's string name must match a public
 * field of FeatureFlagsConfig, which is read by reflection and cast to bool.
 */
using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// The feature flags in effect: each one is the value of the FeatureFlagsConfig field of the
    /// same name, unless the debug options force it on or off.
    /// </summary>
    [Serializable]
    public class FeatureFlags
    {
        /// <summary>
        /// Set by injection; IsEnabled reads it only when no debug override applies, so it must be
        /// set before any flag is read without one.
        /// </summary>
        [Inject]
        public ConfigService _configService { private get; set; }

        public bool trackPerformance { get { return IsEnabled("trackPerformance"); } }
        public bool helpshift { get { return IsEnabled("helpshift"); } }
        public bool purchaseExtendedLives { get { return IsEnabled("purchaseExtendedLives"); } }
        public bool dailyChallenge { get { return IsEnabled("dailyChallenge"); } }
        public bool localNotifications { get { return IsEnabled("localNotifications"); } }
        public bool videoAds { get { return IsEnabled("videoAds"); } }
        public bool unskippableInGameTutorials { get { return IsEnabled("unskippableInGameTutorials"); } }
        public bool singlePreGameBoostShop { get { return IsEnabled("singlePreGameBoostShop"); } }
        public bool alsanorNetworkCrossLinking { get { return IsEnabled("alsanorNetworkCrossLinking"); } }
        public bool missingCoinsSuggestedItems { get { return IsEnabled("missingCoinsSuggestedItems"); } }
        public bool achievements { get { return IsEnabled("achievements"); } }
        public bool flickRejection { get { return IsEnabled("flickRejection"); } }
        public bool googlePlayOnFirstScreen { get { return IsEnabled("googlePlayOnFirstScreen"); } }
        public bool googlePlayAchievementsButton { get { return IsEnabled("googlePlayAchievementsButton"); } }

        private bool IsEnabled(string key)
        {
            // Any other override value falls through to the config.
            switch (DebugOptions.GetFeatureFlagOverride(key))
            {
                case FeatureFlagOverrideValue.ForceEnabled:
                    return true;
                case FeatureFlagOverrideValue.ForceDisabled:
                    return false;
                default:
                    FeatureFlagsConfig config = _configService.GetConfig<FeatureFlagsConfig>();
                    // GetField searches public fields only; with no field of that name it returns
                    // null and GetValue throws, and a field that is not a bool fails the cast.
                    return (bool)typeof(FeatureFlagsConfig).GetField(key).GetValue(config);
            }
        }
    }
}
