using System;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// The level tier where a builder needed by a building is won.
    /// </summary>
    [Serializable]
    public class BuilderLocation
    {
        public TierPath tierPath;
    }
}
