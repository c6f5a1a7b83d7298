using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A playable node; tier n of the level is tiers[n - 1].
    /// </summary>
    [Serializable]
    public class LevelNodeConfig : BaseCityNodeConfig
    {
        public List<LevelTierConfig> tiers = new List<LevelTierConfig>();
    }
}
