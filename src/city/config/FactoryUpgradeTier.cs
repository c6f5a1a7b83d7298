using System;

namespace alsanor.spiritbubbles.city.config
{
    /// <summary>
    /// One upgrade step of a factory: the coins it costs and how much it can hold.
    /// </summary>
    [Serializable]
    public class FactoryUpgradeTier
    {
        public int priceCoins;
        public int capacity;
    }
}
