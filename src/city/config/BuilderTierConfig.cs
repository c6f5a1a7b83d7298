using System;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A builder won on a level tier; type is the kind of building it works on.
    /// </summary>
    [Serializable]
    public class BuilderTierConfig
    {
        public BuildingType type;
    }
}
