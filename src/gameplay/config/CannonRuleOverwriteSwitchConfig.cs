/*
 * Serializable level record pairing an int id with a replacement cannon spawning rule.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class CannonRuleOverwriteSwitchConfig
    {
        public int id;
        public CannonSpawningRuleConfig cannonSpawningRule;
    }
}
