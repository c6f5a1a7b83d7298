using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The feature overrides a level sets. A level config without the list sets none.
    /// </summary>
    public class LevelFeatureOverrideList
    {
        private readonly HashSet<LevelFeatureOverride> _overrides = new HashSet<LevelFeatureOverride>();

        public LevelFeatureOverrideList(List<LevelFeatureOverride> overrides)
        {
            if (overrides != null)
            {
                _overrides.UnionWith(overrides);
            }
        }

        public bool IsSet(LevelFeatureOverride featureOverride)
        {
            return _overrides.Contains(featureOverride);
        }
    }
}
