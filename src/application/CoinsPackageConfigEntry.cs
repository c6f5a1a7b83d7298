using Alsanor.Services.InAppPurchase.Integration;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// One coin pack of the shop. The store product id is made from the product name.
    /// </summary>
    [System.Serializable]
    public class CoinsPackageConfigEntry
    {
        public string productName;
        public int coins;
        public int extraCoins;
        public bool isBestOffer;

        public string ProductId
        {
            get { return PlatformProductsFormatter.Format(productName); }
        }

        public int CalculateTotalCoins()
        {
            return coins + extraCoins;
        }
    }
}
