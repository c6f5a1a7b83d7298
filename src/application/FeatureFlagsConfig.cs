/*
 * Serializable on/off switches for optional game features, each false unless set. Code elsewhere
 * checks a flag before offering its feature, as CoinsShopConfig does with purchaseExtendedLives.
 */
namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class FeatureFlagsConfig : IConfig
    {
        public bool trackPerformance;
        public bool helpshift;
        public bool purchaseExtendedLives;
        public bool dailyChallenge;
        public bool localNotifications;
        public bool videoAds;
        public bool unskippableInGameTutorials;
        public bool singlePreGameBoostShop;
        public bool alsanorNetworkCrossLinking;
        public bool missingCoinsSuggestedItems;
        public bool achievements;
        public bool flickRejection;
        public bool googlePlayOnFirstScreen;
        public bool googlePlayAchievementsButton;
    }
}
