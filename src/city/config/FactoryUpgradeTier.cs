using System;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// One upgrade step of a factory: the coins it costs, how much it can hold and how many hours
    /// an empty factory takes to fill.
    /// </summary>
    [Serializable]
    public class FactoryUpgradeTier
    {
        public int priceCoins;
        public int capacity;
        public float hoursToFill;
    }
}
