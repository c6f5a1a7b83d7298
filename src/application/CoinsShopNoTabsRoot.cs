/*
 * Runs a coin shop screen with a single coins tab, built on BaseShopRoot's purchase flow. After
 * construction it routes the tab's buy signal into BuyShopItem and hides the out-of-coins parts.
 * ConfigureForOutOfCoins swaps the header and shows how many coins are missing. When setup
 * completes, the tab is filled with the payment service's coin products. After a successful
 * purchase, coins fly from the bought entry to the coin button while the tab animates its count.
 */
using DG.Tweening;
using TMPro;
using Alsanor.Services.InAppPurchase;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class CoinsShopNoTabsRoot : BaseShopRoot
    {
        public CoinsShopTab coinShopTab;
        
        [UnityEngine.HeaderAttribute("Out of coins")]
        public Transform normalHeaderLabel;

        public Transform outOfCoinsHeaderLabel;
        
        public Transform outOfCoinsPanel;
        public TextMeshProUGUI coinsMissingAmountLabel;
        
        /// <summary>
        /// The getter is protected so the suggested-items subclass can pass this config when it
        /// fills the tab.
        /// </summary>
        [Inject] public ICoinsShopDescriptionsConfig _coinsShopDescriptionsConfig { protected get; set; }
        [Inject] public AuxEnginesHolder _auxScenesHolder { private get; set; }

        public override void OnPostConstruct()
        {
            base.OnPostConstruct();
            coinShopTab.buyCoinsButton.coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());

            // The out-of-coins header and panel start hidden; ConfigureForOutOfCoins is what shows
            // them.
            outOfCoinsHeaderLabel.gameObject.SetActive(false);
            outOfCoinsPanel.gameObject.SetActive(false);
            coinShopTab.onBuyCoinsSignal.AddListener(HandleBuyCoinsButtonPressed);
        }

        /// <summary>
        /// Virtual so a subclass can also keep the missing amount. Example: 250 missing puts 250,
        /// formatted by L.FormatNumber, into the package suggestion text.
        /// </summary>
        public virtual void ConfigureForOutOfCoins(int coinsMissingAmount)
        {
            normalHeaderLabel.gameObject.SetActive(false);
            outOfCoinsHeaderLabel.gameObject.SetActive(true);
            
            outOfCoinsPanel.gameObject.SetActive(true);
            
            coinsMissingAmountLabel.text =
                L.Format(LocaKeys.SHOP_package_suggestion, L.FormatNumber(coinsMissingAmount));
        }

        private void HandleBuyCoinsButtonPressed(string productId)
        {
            BuyShopItem(productId);
        }
        
        protected override System.Collections.IEnumerator OnPurchaseWasSuccessfulAnimationRoutine(string productId)
        {
            var coinProducts = _paymentService.GetCoinProducts();

            // Find returns null when no coin product has this id, so productId is expected to come
            // from the coin product list.
            var coinProduct = coinProducts.Find(p => p.configEntry.ProductId == productId);
            var totalAmount = coinProduct.configEntry.CalculateTotalCoins();

            Vector2 coinShopEntryPosition = coinShopTab.GetPositionOfCoinShopEntry(productId);

            Vector2 coinButtonPosition = coinShopTab.GetCoinButtonScreenPosition();

            Sequence animationSequence =
                _auxScenesHolder.flyingIconOverlayEngine.AnimateCurveFlyingIconsSequence(totalAmount,
                    coinShopEntryPosition, coinButtonPosition, coinShopTab.coinSprite, true, true);

            // Waits on the tab's coin animation, which is handed the flying-icon sequence built
            // above.
            yield return coinShopTab.AnimateCoins(productId, totalAmount, animationSequence);
        }

        protected override void OnSetupComplete()
        {
            coinShopTab.ShowDisabledLabel(false);

            var products = _paymentService.GetCoinProducts();

            coinShopTab.SetUpCoinProducts(products, _coinsShopDescriptionsConfig);
        }

        protected override void OnNoConnection()
        {
            coinShopTab.DisplayNoConnectionMessage();
        }
    }
}
