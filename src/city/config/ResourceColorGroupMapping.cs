using System;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// Each dropped bubble of colorGroup earns resourcesPerDroppedBubble of resourceType; the total
    /// is rounded up.
    /// </summary>
    [Serializable]
    public class ResourceColorGroupMapping
    {
        public ColorGroup colorGroup;
        public Resource.Type resourceType;
        public float resourcesPerDroppedBubble;
    }
}
