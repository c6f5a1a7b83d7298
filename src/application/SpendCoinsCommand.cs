/*
 * Tries to pay an amount of coins from the inventory. If the balance covers it, the coins are
 * deducted, user data is saved, WasSuccessful is set and the purchase is tracked; otherwise the
 * shortfall is tracked and the out-of-coins shop is shown and awaited.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class SpendCoinsCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public ITrackingService _trackingService { private get; set; }
        
        /// <summary>
        /// Set only on success and never reset here, so callers read it after the coroutine ends.
        /// </summary>
        public bool WasSuccessful { get; private set; }

        public virtual UnityEngine.Coroutine ExecuteAsync(int amount, HardCurrencyFlowTrackingData trackingData)
        {
            return StartCoroutine(Run(amount, trackingData));
        }

        protected IEnumerator Run(int amount, HardCurrencyFlowTrackingData trackingData)
        {
            // An equal balance succeeds: 100 coins buy a 100-coin item, leaving 0.
            bool wouldPurchaseSucceed = _userDataModel.inventory.coins >= amount;
            if (wouldPurchaseSucceed)
            {
                _userDataModel.ModifyInventory((new CoinsTransaction(-1 * amount)));
                _commandFactory.Get<SaveUserDataCommand>().Execute();
                WasSuccessful = true;
                
                _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(trackingData, HardCurrencyFunnelStep.Bought); 
                _trackingService.TrackHardCurrencySpent(trackingData);
            }
            else
            {
                // Example: price 250 with 180 coins gives 70 missing.
                int coinsMissingAmount = amount - _userDataModel.inventory.coins;

                _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(trackingData, HardCurrencyFunnelStep.NotEnoughCoins);
                yield return _commandFactory.Get<ShowOutOfCoinsCommand>().ExecuteAsync(coinsMissingAmount, trackingData);
            }
        }
    }
}
