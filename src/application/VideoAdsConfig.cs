/*
 * Video ad settings: whether watching ads can refill lives and after how many beaten levels, plus
 * a list of blacklisted device strings.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class VideoAdsLivesRefillConfig
    {
        public bool isEnabled;
        public int requiredLevelsBeaten;
    }

    [Serializable]
    public class VideoAdsConfig : IConfig
    {
        public VideoAdsLivesRefillConfig livesRefill = new VideoAdsLivesRefillConfig();
        public List<string> deviceBlacklist = new List<string>();
    }
}
