using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// Spawn weight of each ColorGroup, indexed by the group's value. A weight of 0 never spawns.
    /// </summary>
    [Serializable]
    public class CannonSpawningRuleConfig
    {
        public float[] spawningProbabilities;
    }
}
