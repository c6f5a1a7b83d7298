/*
 * General app settings: version strings for update checks, the asset bundle cache size, assorted
 * thresholds, rate-me conditions and store update URLs per environment. UpdateURLs picks one of
 * six URLs by environment and by whether the app runs on Android. Any platform other than Android
 * gets the iOS URL.
 */
using System;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class RateMeConditions
    {
        public bool isEnabled;
        public int minSessionsWithoutCrash = 3;
        public int minCity = 1;
        public int minLevelOnMainInCity = 51;
        public int minTierOnLevel = 1;
        public int minRoundsInSession = 3;
        public int minHoursBetweenDisplay = 1;
    }

    [System.Serializable]
    public class UpdateURLs
    {
        public string ciAndroid = string.Empty;
        public string ciiOS = string.Empty;
        public string stagingAndroid = string.Empty;
        public string stagingiOS = string.Empty;
        public string productionAndroid = string.Empty;
        public string productioniOS = string.Empty;

        public string GetURL(SbsEnvironment.Environment environment)
        {
            switch (environment)
            {
                case SbsEnvironment.Environment.CI:
                    // Any platform other than Android, the editor included, gets the iOS entry;
                    // the same holds in the two cases below.
                    return Application.platform == RuntimePlatform.Android ? ciAndroid : ciiOS;

                case SbsEnvironment.Environment.STAGING:
                    return Application.platform == RuntimePlatform.Android ? stagingAndroid : stagingiOS;

                case SbsEnvironment.Environment.PRODUCTION:
                    return Application.platform == RuntimePlatform.Android ? productionAndroid : productioniOS;

                // An environment outside the three handled ones is logged and yields an empty
                // string.
                default:
                    SBDebug.LogError("Trying to get an unsupported update URL", environment.ToString() + " " + Application.platform.ToString());
                    return string.Empty;
            }
        }
    }

    [System.Serializable]
    public class GeneralConfig : IConfig
    {
        /// <summary>
        /// Both versions default to "0.0.0".
        /// </summary>
        public string latestVersion = "0.0.0";
        public string forceUpdateTo = "0.0.0";

        /// <summary>
        /// Shifting left by 20 multiplies by 1,048,576, so this is 52,428,800 bytes.
        /// </summary>
        public int assetBundleCacheSize = 50 << 20;
        public int socialLoginOnlyAfterLevel = 8;
        public float dollarAmountForVip = 9.9f;
        public int alsanorNetworkXLinkABTestDivider = 10;

        public RateMeConditions rateMe = new RateMeConditions();

        public UpdateURLs updateURLs = new UpdateURLs();
    }
}
