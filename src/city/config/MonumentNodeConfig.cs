using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// A monument blocks the levels after it until it is built with resources.
    /// </summary>
    [Serializable]
    public class MonumentNodeConfig : BaseCityNodeConfig
    {
        public string name;
        public ResourceCollection buildPrice = new ResourceCollection();

        /// <summary>
        /// A copy, so the caller may change it without touching the config.
        /// </summary>
        public ResourceCollection GetBuildPrice()
        {
            return new ResourceCollection(buildPrice);
        }
    }
}
