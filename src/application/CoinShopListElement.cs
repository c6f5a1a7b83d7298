/*
 * Fills one coin-package row of a shop list from a product with its config entry and a package
 * description: icon, coin count, store price text, optional extra-coins label and best-offer
 * markers.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class CoinShopListElement : ShopListElement
    {
        public Image icon;
        public TextMeshProUGUI coinsLabel;
        public TextMeshProUGUI extraCoinsLabel;
        public GameObject[] bestOfferElements;

        public void ConfigureWithProductConfigEntry(CoinsProductAndConfigEntry productAndConfigEntry, CoinsPackageDescription description)
        {
            icon.sprite = description.icon;
            coinsLabel.text = L.FormatNumber(productAndConfigEntry.configEntry.coins);
            priceLabel.text = productAndConfigEntry.product.priceText;

            // The extra label shows only for a positive extraCoins; 0 or less hides it and leaves
            // its old text.
            var hasExtraCoins = productAndConfigEntry.configEntry.extraCoins > 0;
            extraCoinsLabel.gameObject.SetActive(hasExtraCoins);
            if (hasExtraCoins)
            {
                extraCoinsLabel.text = L.Format(LocaKeys.SHOP_extra_label, productAndConfigEntry.configEntry.extraCoins);
            }

            foreach (GameObject bestOfferElement in bestOfferElements)
            {
                bestOfferElement.SetActive(productAndConfigEntry.configEntry.isBestOffer);
            }
        }

        /// <summary>
        /// Replaces the config's best-offer flag; it must run after
        /// ConfigureWithProductConfigEntry, which would overwrite it.
        /// </summary>
        public void OverrideIsBestOffer(bool isBestOffer)
        {
            foreach (GameObject bestOfferElement in bestOfferElements)
            {
                bestOfferElement.SetActive(isBestOffer);
            }
        }
    }
}
