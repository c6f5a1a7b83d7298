using System;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A factory's stock grows with the time since lastTimeUsed, up to the tier's capacity.
    /// </summary>
    public class FactoryResourceCalculator
    {
        /// <summary>
        /// The lastTimeUsed that makes a factory of this tier hold fillRate of its capacity at now.
        /// </summary>
        public static DateTime FakeLastTimeUsedForTargetFillRate(float fillRate, FactoryUpgradeTier factoryUpgradeTier, DateTime now)
        {
            throw new NotImplementedException("J12");
        }
    }
}
