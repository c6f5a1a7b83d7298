using System;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// Rewards given once, the first time a tier is beaten.
    /// </summary>
    [Serializable]
    public class LevelTierRewards
    {
        public int coins;
    }
}
