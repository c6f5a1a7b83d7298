/*
 * Base of the node configs; CityConfig lookups match a node by path.
 */
using System;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class BaseCityNodeConfig
    {
        public NodePath path;
    }
}
