/*
 * Carries out a trader's deal in two steps: the command checks and pays, and a transaction records
 * the change in the city. ExecuteTransactionAsync refuses when the trader is already built or the
 * player lacks the requested resources, then pays any coin price through SpendCoinsCommand and
 * stops if that fails. Only after payment does it record the deal, add the coin reward and apply
 * each boost.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Records a trader's deal as done: the requested resources spent and the rewarded ones earned.
    /// </summary>
    public class ProcessTraderDealTransaction : BaseCityTransaction
    {
        private readonly NodePath _nodePath;

        public ProcessTraderDealTransaction(NodePath nodePath)
        {
            _nodePath = nodePath;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
        {
            TraderNodeConfig traderNodeConfig = cityConfig.GetTraderNodeConfig(_nodePath);
            // A new BuildingProgress replaces whatever the node held, storing the request as spent
            // and the reward as earned.
            BuildingProgress buildingProgress = new BuildingProgress();
            buildingProgress.resourcesSpent.AddResourceCollection(traderNodeConfig.GetResourceRequest());
            buildingProgress.resourcesEarned.AddResourceCollection(traderNodeConfig.GetResourceReward());
            cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
        }
    }

    /// <summary>
    /// Gives a trader what it asks for and takes its rewards; boosts lists the boosts received.
    /// Nothing changes when the resources or coins fall short.
    /// </summary>
    public class ProcessTraderDealCommand : BaseCityTransactionAsyncCommand
    {
        /// <summary>
        /// Handed to SpendCoinsCommand with the coin price; stays null unless Configure was called.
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
            TraderNodeConfig traderNodeConfig = _cityModel.cityConfig.GetTraderNodeConfig(nodePath);
            // Resources are checked before any coins are spent, so a player short of resources is
            // never charged.
            if (_cityModel.IsBuildingBuilt(nodePath) || !_cityModel.GetResources().ContainsResourceCollection(traderNodeConfig.GetResourceRequest()))
            {
                WasSuccessful = false;
                yield break;
            }

            // A trader with no coin price skips payment and goes straight to recording the deal.
            if (traderNodeConfig.coinsRequest > 0)
            {
                SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
                yield return spendCoinsCommand.ExecuteAsync(traderNodeConfig.coinsRequest, _hardCurrencyFlowTrackingData);
                if (!spendCoinsCommand.WasSuccessful)
                {
                    WasSuccessful = false;
                    yield break;
                }
            }

            // The coin reward is added even when it is 0; each boost is applied on its own and
            // added to boosts for the caller.
            _cityModel.ModifyCity(new ProcessTraderDealTransaction(nodePath), _trackingData);
            _userDataModel.ModifyInventory(new CoinsTransaction(traderNodeConfig.coinsReward));
            foreach (Boost boost in traderNodeConfig.boostRewards)
            {
                _commandFactory.Get<ModifyBoostAmountCommand>().Setup(boost.boostType, boost.amount).Execute();
                boosts.Add(boost);
            }
        }

        protected override string GetTransactionNameForTracking()
        {
            return "trader_deal";
        }
    }
}
