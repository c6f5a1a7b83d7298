using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// builder is null, or of type None, when the tier rewards no builder.
    /// </summary>
    [Serializable]
    public class LevelTierConfig
    {
        public string levelDefinitionName;
        public ObjectiveType objective;
        public ResourceRewards resourceRewards = new ResourceRewards();
        public BuilderTierConfig builder;
        public List<TutorialName> tutorials = new List<TutorialName>();
    }
}
