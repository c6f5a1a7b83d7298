/*
 * Holds a shop row's price label and buy button; ConfigureWithProduct only copies the product's
 * price text into the label.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ShopListElement : UnityEngine.MonoBehaviour
    {
        public Text priceLabel;
        public Button buyButton;

        public void ConfigureWithProduct(Alsanor.Services.InAppPurchase.Product product)
        {
            priceLabel.text = product.priceText;
        }
    }
}
