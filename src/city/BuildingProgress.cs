using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Its presence marks a building as built. factoryProgress is set for factories only.
    /// </summary>
    [Serializable]
    public class BuildingProgress
    {
        public FactoryProgress factoryProgress;
        public ResourceCollection resourcesSpent = new ResourceCollection();
        public ResourceCollection resourcesEarned = new ResourceCollection();
    }
}
