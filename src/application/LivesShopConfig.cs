/*
 * Holds the one cost of refilling lives, zero unless configured.
 */
namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class LivesShopConfig : IConfig
    {
        public int refillCost;
    }
}
