/*
 * Opens a coin shop for a player short of coins, choosing by the missingCoinsSuggestedItems
 * feature flag between the suggested-items shop and the tab-less shop. The hard-currency tracking
 * data is wrapped in payment tracking data, an open_shop funnel step is logged, and either shop
 * gets the tracking data and the missing amount.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ShowOutOfCoinsCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public ITrackingService _trackingService { private get; set; }
        [Inject]
        public FeatureFlags _featureFlags { private get; set; }
        
        public UnityEngine.Coroutine ExecuteAsync(int coinsMissingAmount, HardCurrencyFlowTrackingData trackingData)
        {
            return StartCoroutine(Run(coinsMissingAmount, trackingData));
        }

        /// <summary>
        /// SpendCoinsCommand waits on this coroutine, so the purchase flow resumes only after the
        /// shop dialog finishes.
        /// </summary>
        protected IEnumerator Run(int coinsMissingAmount, HardCurrencyFlowTrackingData trackingData)
        {
            bool useSuggestedItemsShop = _featureFlags.missingCoinsSuggestedItems;
            // The message tells the two shop paths apart in the funnel: "suggested" with the flag,
            // empty without.
            var message = !useSuggestedItemsShop ? string.Empty : "suggested";

            var paymentFlowTrackingData = new PaymentFlowTrackingData(trackingData, false);
            _trackingService.TrackPaymentFunnel(paymentFlowTrackingData, "open_shop", string.Empty, message, string.Empty);

            if (useSuggestedItemsShop)
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<CoinsShopSuggestedItemsRoot>>().ExecuteAsync(shopRoot =>
                {
                    shopRoot.ConfigureFlowTrackingData(paymentFlowTrackingData);
                    shopRoot.ConfigureForOutOfCoins(coinsMissingAmount);
                });
            }
            else
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<CoinsShopNoTabsRoot>>().ExecuteAsync(shopRoot =>
                {
                    shopRoot.ConfigureFlowTrackingData(paymentFlowTrackingData);
                    shopRoot.ConfigureForOutOfCoins(coinsMissingAmount);
                });
            }
        }
    }
}
