/*
 * Builds a factory on a city node. BuildFactoryCommand can first charge the tier-0 coin price
 * through SpendCoinsCommand. If the price is paid, or no charge is asked for, it applies a
 * BuildFactoryTransaction through the city model. The transaction gives an unbuilt node new
 * factory progress at upgrade tier 0 for the chosen resource type. It also backdates the last-used
 * time so the new factory starts partly filled. Configure must be called before the command runs,
 * because it sets the resource type, the charge flag and the hard-currency tracking data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    public class BuildFactoryTransaction : BaseCityTransaction
    {
        /// <summary>
        /// Target fill fraction for a newly built factory, as a fraction of full.
        /// </summary>
        private const float INITIAL_FILL = 0.33f;

        public BuildFactoryTransaction(NodePath nodePath, BalancingGeneralConfig balancingGeneralConfig, Resource.Type resourceType)
        {
            _nodePath = nodePath;
            _balancingGeneralConfig = balancingGeneralConfig;
            _resourceType = resourceType;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
        {
            // Any existing progress at the node means it is built, so the transaction throws
            // rather than overwriting it.
            if (cityProgress.GetBuildingProgress(_nodePath) != null)
            {
                throw new UnityException("This factory at " + _nodePath + " is built already! Can't build twice.");
            }

            BuildingProgress buildingProgress = new BuildingProgress();
            buildingProgress.factoryProgress = new FactoryProgress();
            buildingProgress.factoryProgress.upgradeTierIndex = 0;
            buildingProgress.factoryProgress.resourceType = _resourceType;

            // Tier index 0 is the first tier; the same tier the command charges for when coins are
            // charged.
            FactoryUpgradeTier factoryUpgradeTier = _balancingGeneralConfig.GetFactoryUpgradeTier(0, _resourceType);
            // Asks the calculator for a last-used time that, measured from the current UTC time,
            // gives the tier the INITIAL_FILL rate; storing it makes the factory start at that
            // fill.
            DateTime fakeLastTimeUsed = FactoryResourceCalculator.FakeLastTimeUsedForTargetFillRate(INITIAL_FILL, factoryUpgradeTier, DateTime.UtcNow);
            buildingProgress.factoryProgress.lastTimeUsed = fakeLastTimeUsed;

            cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
        }

        private NodePath _nodePath;
        private BalancingGeneralConfig _balancingGeneralConfig;
        private Resource.Type _resourceType;
    }

    public class BuildFactoryCommand : BaseCityTransactionAsyncCommand
    {
        [Inject] public ConfigService _configService { private get; set; }

        public BuildFactoryCommand()
        {
        }

        /// <summary>
        /// Must be called before ExecuteAsync; otherwise the resource type and charge flag keep
        /// their defaults.
        /// </summary>
        public void Configure(Resource.Type resourceType, bool shouldChargeCoins, HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData)
        {
            _hardCurrencyFlowTrackingData = hardCurrencyFlowTrackingData;
            _resourceType = resourceType;
            _chargeCoins = shouldChargeCoins;
        }

        protected override System.Collections.IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            // The paid path tracks the ChooseProduct funnel step before the spend, so the step is
            // recorded even when the spend then fails.
            if (_chargeCoins)
            {
                FactoryUpgradeTier tier = _configService.GetConfig<BalancingGeneralConfig>().GetFactoryUpgradeTier(0, _resourceType);
                
                _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.ChooseProduct);
                
                SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
                // Waits for the spend to finish, which may involve further flow, before looking at
                // its result.
                yield return spendCoinsCommand.ExecuteAsync(tier.priceCoins, _hardCurrencyFlowTrackingData);
                
                // Only a successful spend builds; on failure nothing is changed and the false flag
                // makes the base class skip tracking and saving.
                if (spendCoinsCommand.WasSuccessful)
                {
                    _cityModel.ModifyCity(new BuildFactoryTransaction(nodePath, _configService.GetConfig<BalancingGeneralConfig>(), _resourceType), _trackingData);
                }
                else
                {
                    this.WasSuccessful = false;
                }
            }
            else
            {
                // The free path builds at once, with no spend and no funnel tracking.
                _cityModel.ModifyCity(new BuildFactoryTransaction(nodePath, _configService.GetConfig<BalancingGeneralConfig>(), _resourceType), _trackingData);
            }
        }

        protected override string GetTransactionNameForTracking()
        {
            return "build_factory";
        }

        protected override void AddTrackingParametersBeforeTransaction(NodePath nodePath)
        {
            // Read before the transaction, so the value is the builder count needed while the node
            // is still unbuilt.
            int buildersNeededBefore = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
            _trackingData["bldr_req"] = buildersNeededBefore;
        }

        private Resource.Type _resourceType;
        private bool _chargeCoins;
        private HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;
    }
}
