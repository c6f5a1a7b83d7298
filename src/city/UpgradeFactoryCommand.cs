/*
 * Upgrades a factory by pricing its next tier, paying for it and then recording the new tier
 * index. The price and next index come from CalculateFactoryUpgradeParametersCommand, and the
 * command waits on SpendCoinsCommand. Only when payment succeeds does it hand an
 * UpgradeFactoryTransaction to the city model. A failed payment marks the command unsuccessful and
 * leaves the city unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Moves a built factory to the given upgrade tier index.
    /// </summary>
    public class UpgradeFactoryTransaction : BaseCityTransaction
    {
        private readonly NodePath _nodePath;
        private readonly int _tierIndex;

        public UpgradeFactoryTransaction(NodePath nodePath, int tierIndex)
        {
            _nodePath = nodePath;
            _tierIndex = tierIndex;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
        {
            // Only the tier index changes and lastTimeUsed stays, so FactoryResourceCalculator
            // recomputes the stock with the new tier's values: 6 hours at hoursToFill 12 and
            // capacity 100 gives 50, but at hoursToFill 6 it gives 100.
            cityProgress.GetBuildingProgress(_nodePath).factoryProgress.upgradeTierIndex = _tierIndex;
        }
    }

    /// <summary>
    /// Pays the coin price of a factory's next upgrade tier and moves the factory to it.
    /// </summary>
    public class UpgradeFactoryCommand : BaseCityTransactionAsyncCommand
    {
        /// <summary>
        /// Handed to SpendCoinsCommand with the upgrade price; stays null unless Configure was
        /// called.
        /// </summary>
        private HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;

        /// <summary>
        /// Must be called before ExecuteAsync.
        /// </summary>
        public void Configure(HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData)
        {
            _hardCurrencyFlowTrackingData = hardCurrencyFlowTrackingData;
        }

        protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            FactoryUpgradeParameters parameters = _commandFactory.Get<CalculateFactoryUpgradeParametersCommand>().Execute(nodePath);
            SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
            // The coroutine waits for the payment to finish before WasSuccessful is read below.
            yield return spendCoinsCommand.ExecuteAsync(parameters.upgradePrice, _hardCurrencyFlowTrackingData);

            if (spendCoinsCommand.WasSuccessful)
            {
                _cityModel.ModifyCity(new UpgradeFactoryTransaction(nodePath, parameters.nextTierIndex), _trackingData);
            }
            else
            {
                WasSuccessful = false;
            }
        }

        protected override string GetTransactionNameForTracking()
        {
            return "upgrade_factory";
        }
    }
}
