/*
 * At the current UTC time, the command computes how much a factory has stored. If the amount is
 * positive, it applies a transaction that credits that amount of the factory's resource type and
 * moves the fill start to the same instant. One shared now value is passed to both the calculation
 * and the transaction, so the credited amount matches the moment the fill restarts. With nothing
 * stored, no transaction is made and the command reports failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Adds the collected amount to the factory's earned resources and restarts its fill at now.
    /// </summary>
    public class CollectFactoryResourcesTransaction : BaseCityTransaction
    {
        private readonly NodePath _nodePath;
        private readonly int _amount;
        private readonly DateTime _now;

        public CollectFactoryResourcesTransaction(NodePath nodePath, int amount, DateTime now)
        {
            _nodePath = nodePath;
            _amount = amount;
            _now = now;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
        {
            // The credit goes into the building's resourcesEarned, which CityProgress.GetResources
            // adds into the city total.
            FactoryProgress factoryProgress = cityProgress.GetBuildingProgress(_nodePath).factoryProgress;
            cityProgress.GetBuildingProgress(_nodePath).resourcesEarned.AddResource(new Resource(factoryProgress.resourceType, _amount));
            factoryProgress.lastTimeUsed = _now;
        }
    }

    /// <summary>
    /// Moves a built factory's stock into the city's resources; netResources tells what came in.
    /// An empty factory changes nothing.
    /// </summary>
    public class CollectFactoryResourcesCommand : BaseCityTransactionAsyncCommand
    {
        [Inject] public FactoryResourceCalculator _factoryResourceCalculator { private get; set; }

        protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            FactoryProgress factoryProgress = _cityModel.GetBuildingProgress(nodePath).factoryProgress;
            // The tier is found from the factory's saved tier index and resource type. It is
            // passed to the calculator along with the progress and now.
            FactoryUpgradeTier tier = _cityModel.GetFactoryUpgradeTier(factoryProgress.upgradeTierIndex, factoryProgress.resourceType);
            DateTime now = DateTime.UtcNow;
            int amount = _factoryResourceCalculator.GetStoredResources(factoryProgress, tier, now);
            if (amount > 0)
            {
                _cityModel.ModifyCity(new CollectFactoryResourcesTransaction(nodePath, amount, now), _trackingData);
            }
            else
            {
                WasSuccessful = false;
                // Callers that read netResources after a failed collect get an empty collection.
                netResources = new ResourceCollection();
            }
            yield break;
        }

        protected override string GetTransactionNameForTracking()
        {
            return "collect_factory";
        }
    }
}
