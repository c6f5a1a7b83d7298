/*
 * Shows only suggested coin packages for an out-of-coins case: the ones that give more coins than
 * are missing, cut to the first two. It needs both the product list from setup and the missing
 * amount from ConfigureForOutOfCoins, and either call may come first. TryDisplay runs after each
 * call and fills the tab once.
 */
using UnityEngine.UI;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    public class CoinsShopSuggestedItemsRoot : CoinsShopNoTabsRoot
    {
        private List<CoinsProductAndConfigEntry> _allProducts;
        private int _coinsMissingAmount;
        private bool _isDisplaying;

        protected override void OnSetupComplete()
        {
            _allProducts = _paymentService.GetCoinProducts();
            TryDisplay();
        }

        public override void ConfigureForOutOfCoins(int coinsMissingAmount)
        {
            base.ConfigureForOutOfCoins(coinsMissingAmount);

            _coinsMissingAmount = coinsMissingAmount;
            TryDisplay();
        }

        private void TryDisplay()
        {
            if (_isDisplaying)
            {
                return;
            }
            
            // A missing amount of zero is treated as not yet configured, so it produces no
            // suggestions.
            if (_allProducts == null || _coinsMissingAmount == 0)
            {
                return;
            }

            _isDisplaying = true;

            // Example: with 100 coins missing, packs of 80, 150, 500 and 1200 in list order leave
            // 150, 500 and 1200, which are trimmed to 150 and 500.
            var productsWithEnoughCoins = _allProducts.FindAll(p => p.configEntry.CalculateTotalCoins() > _coinsMissingAmount);

            if (productsWithEnoughCoins.Count > 2)
            {
                productsWithEnoughCoins.RemoveRange(2, productsWithEnoughCoins.Count - 2);
            }

            if (productsWithEnoughCoins.Count != 2)
            {
                SBDebug.LogWarning("Suggested items != 2, coins missing: " + _coinsMissingAmount);
            }

            coinShopTab.ShowDisabledLabel(false);
            
            coinShopTab.SetUpCoinProducts(productsWithEnoughCoins, _coinsShopDescriptionsConfig);

            if (productsWithEnoughCoins.Count > 1)
            {
                // The second suggestion is marked as the best offer.
                coinShopTab.OverrideBestOfferProduct(productsWithEnoughCoins[1].product.productId);
            }
        }
    }
}
