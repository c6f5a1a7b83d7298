/*
 * A level tier's resource payout, as color-group-to-resource mappings for dropped bubbles.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class ResourceRewards
    {
        public List<ResourceColorGroupMapping> mappings = new List<ResourceColorGroupMapping>();
    }
}
