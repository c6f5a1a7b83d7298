/*
 * Serializable switch record: an id and a list of grid group ids, empty by default.
 */
using System.Collections.Generic;
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class PowerUpAttractorSwitchConfig
    {
        public int id;
        public List<int> gridGroupIds = new List<int>();
    }
}
