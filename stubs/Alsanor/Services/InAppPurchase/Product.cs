// Stands in for the Alsanor in-app purchase product (Alsanor.Services.InAppPurchase.Product): a store product and its price.
namespace Alsanor.Services.InAppPurchase
{
    public class Product
    {
        public string productId;
        public string priceText;
        public string currencyCode;

        public override string ToString()
        {
            return productId;
        }
    }
}
