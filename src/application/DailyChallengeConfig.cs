/*
 * Daily challenge settings: possible rewards with chances, the levels required, and the refresh
 * time of day as hour and minute. A Reward pairs a boost type with a count and defaults to
 * BoostType.None and zero.
 */
using System;
using System.Collections.Generic;

using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public class RewardPossibility
    {
        public int chance;
        public BoostType boostType;
        public int count;
    }

    [Serializable]
    public class Reward
    {
        public BoostType type = BoostType.None;
        public int count = 0;

        /// <summary>
        /// The parameterless constructor keeps the field defaults for deserialization.
        /// </summary>
        public Reward() {}
        
        public Reward(BoostType type, int count)
        {
            this.type = type;
            this.count = count;
        }
    }

    [Serializable]
    public class DailyChallengeConfig : IConfig
    {
        public List<RewardPossibility> possibleRewards = new List<RewardPossibility>();
        public int levelsRequired;
        public int refreshTimeHour;
        public int refreshTimeMinute;
    }
}
