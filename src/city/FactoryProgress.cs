using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// No fill level is stored: the stock is worked out from lastTimeUsed (UTC) and the capacity of
    /// the upgrade tier.
    /// </summary>
    [Serializable]
    public class FactoryProgress
    {
        public int upgradeTierIndex;
        public Resource.Type resourceType;
        public DateTime lastTimeUsed;
    }
}
