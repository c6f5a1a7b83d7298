/*
 * Scoring data: firework probability sets keyed by string, chain rewards with scores per exploded
 * or dropped bubble and a shard range, combo multipliers, and the score per bubble exploded by a
 * firework.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class FireworkRewards
    {
        public int fireworkExplodedBubbleScore;
    }

    [System.Serializable]
    public class ChainRewards
    {
        public int bubbleExplodedScore;
        public int bubbleDroppedScore;
        public int shardsMin;
        public int shardsMax;
    }

    [System.Serializable]
    public class FireworkProbabilitySet
    {
        /// <summary>
        /// Relative weights, not percentages, so they need not sum to 100.
        /// </summary>
        public List<int> relativeProbabilities = new List<int> ();
	}

    [System.Serializable]
    public class ScoringConfig : IConfig
    {
        public Dictionary <string, FireworkProbabilitySet> fireworkProbabilities = new Dictionary <string, FireworkProbabilitySet> ();
        /// <summary>
        /// This and the next two fields have no initializer, so they stay null unless the loaded
        /// data sets them.
        /// </summary>
        public List <ChainRewards> chainRewards;
        public List <float> comboMultipliers;
        public FireworkRewards fireworkRewards;
    }
}
