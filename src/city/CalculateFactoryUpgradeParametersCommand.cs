/*
 * Works out the next upgrade tier index and its coin price for a built factory and returns them as
 * a FactoryUpgradeParameters value. It only reads the city model and changes nothing.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public struct FactoryUpgradeParameters
    {
        public readonly int nextTierIndex;
        public readonly int upgradePrice;

        public FactoryUpgradeParameters(int nextTierIndex, int upgradePrice)
        {
            this.nextTierIndex = nextTierIndex;
            this.upgradePrice = upgradePrice;
        }
    }
    
    public class CalculateFactoryUpgradeParametersCommand : BaseCommand
    {
        [Inject] public CityModel _cityModel { private get; set; }
        
        public CalculateFactoryUpgradeParametersCommand()
        {
            
        }

        public FactoryUpgradeParameters Execute(NodePath nodePath)
        {
            Resource.Type resourceType = _cityModel.GetFactoryResourceType(nodePath);
            // The node must already hold factory progress, since the current tier index is read
            // from it.
            BuildingProgress buildingProgress = _cityModel.GetBuildingProgress(nodePath);
            int currentTierIndex = buildingProgress.factoryProgress.upgradeTierIndex;
            // Example: a factory at tier 0 gives nextTierIndex 1, and the price is read from tier
            // 1 for its resource type.
            int nextTierIndex = currentTierIndex + 1;
            FactoryUpgradeTier factoryUpgradeTier = _cityModel.GetFactoryUpgradeTier(nextTierIndex, resourceType);
            int priceCoins = factoryUpgradeTier.priceCoins;
            FactoryUpgradeParameters factoryUpgradeParameters = new FactoryUpgradeParameters(nextTierIndex, priceCoins);
            return factoryUpgradeParameters;
        }
    }
}
