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
        /// The stock at now: an empty factory fills evenly over the tier's hoursToFill.
        /// </summary>
        public int GetStoredResources(FactoryProgress factoryProgress, FactoryUpgradeTier factoryUpgradeTier, DateTime now)
        {
            double hours = (now - factoryProgress.lastTimeUsed).TotalHours;
            double fillRate = factoryUpgradeTier.hoursToFill > 0f ? hours / factoryUpgradeTier.hoursToFill : 1.0;
            fillRate = Math.Max(0.0, Math.Min(1.0, fillRate));
            return (int)Math.Floor(fillRate * factoryUpgradeTier.capacity);
        }

        /// <summary>
        /// The lastTimeUsed that makes a factory of this tier hold fillRate of its capacity at now.
        /// </summary>
        public static DateTime FakeLastTimeUsedForTargetFillRate(float fillRate, FactoryUpgradeTier factoryUpgradeTier, DateTime now)
        {
            return now.AddHours(-fillRate * factoryUpgradeTier.hoursToFill);
        }
    }
}
