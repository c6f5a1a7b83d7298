/*
 * Per-level-tier content overrides, keyed by the string form of a tier path. Each override value
 * carries an isEnabled flag, so a disabled override can be told apart from a real zero or empty
 * value. A lookup for a path with no entry returns a blank set of overrides.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public abstract class BaseOverrideWrapper
    {
        public bool isEnabled = false;
    }

    [Serializable]
    public class IntOverrideWrapper : BaseOverrideWrapper
    {
        public int value = 0;
    }

    [Serializable]
    public class StringOverrideWrapper : BaseOverrideWrapper
    {
        public string value;
    }

    [Serializable]
    public class LevelTierOverrides
    {
        /// <summary>
        /// Null by default, unlike the other fields, so callers must check it before use.
        /// </summary>
        public ResourceRewards resourceRewards = null;
        public StringOverrideWrapper levelName = new StringOverrideWrapper();
        public IntOverrideWrapper numberOfShots = new IntOverrideWrapper();
        public IntOverrideWrapper objectiveGoal = new IntOverrideWrapper();
    }

    [Serializable]
    public class ContentOverridesConfig : IConfig
    {
        public Dictionary<string, LevelTierOverrides> levelTierOverrides = new Dictionary<string, LevelTierOverrides>();

        public static string TierPathToKey(TierPath tierPath)
        {
            // The key is TierPath.ToString(), so config keys must match that exact text.
            return tierPath.ToString();
        }

        public LevelTierOverrides GetLevelTierOverridesAtPath(TierPath tierPath)
        {
            string key = TierPathToKey(tierPath);
            LevelTierOverrides overridesWrapper;
            if (!levelTierOverrides.TryGetValue(key, out overridesWrapper))
            {
                 // An unknown path gets a fresh object with every override disabled, so callers
                 // never receive null; it is not added to the dictionary.
                 overridesWrapper= new LevelTierOverrides();
            }

            return overridesWrapper;
        }
    }
}
