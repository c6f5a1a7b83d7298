/*
 * Companion settings keyed by power-up type name. ConfigForType looks up type.ToString(), so keys
 * must match enum names exactly, and a missing entry gives null.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class CompanionConfig
    {
        public float fillUpSpeed;
    }

    [Serializable]
    public class CompanionsConfig : IConfig
    {
        public Dictionary<string, CompanionConfig> companions = new Dictionary<string, CompanionConfig>();

        public CompanionConfig ConfigForType(PowerUpType type)
        {
            CompanionConfig companion = null;
            // TryGetValue leaves companion null when the key is absent, and that null is returned.
            companions.TryGetValue(type.ToString(), out companion);
            return companion;
        }
    }
}
