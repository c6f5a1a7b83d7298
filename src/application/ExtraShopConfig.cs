using Alsanor.Services.InAppPurchase.Integration;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The extended-lives product. An empty name means the product is not offered.
    /// </summary>
    [System.Serializable]
    public class ExtraShopConfig
    {
        public string extendedLivesProductName;

        public string ExtendedLivesProductId
        {
            get { return PlatformProductsFormatter.Format(extendedLivesProductName); }
        }
    }
}
