/*
 * Inside the base city transaction flow, a restaurant that is already built, or that lacks enough
 * builders, is refused by setting WasSuccessful to false. Otherwise the command applies a
 * ClaimRestaurantResourcesTransaction built from the node's restaurant config.
 */
using System.Collections;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Claims a restaurant whose builders are all collected, once.
    /// </summary>
    public class ClaimRestaurantResourcesCommand : BaseCityTransactionAsyncCommand
    {
        protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            if (_cityModel.IsBuildingBuilt(nodePath) || !_cityModel.HasEnoughBuildersForBuilding(nodePath))
            {
                WasSuccessful = false;
                yield break;
            }
            _cityModel.ModifyCity(new ClaimRestaurantResourcesTransaction(nodePath, _cityModel.cityConfig.GetRestaurantNodeConfig(nodePath)), _trackingData);
        }

        protected override string GetTransactionNameForTracking()
        {
            return "claim_restaurant";
        }

        protected override void AddTrackingParametersBeforeTransaction(NodePath nodePath)
        {
            // Recorded before the transaction runs, so it reflects the requirement at claim time.
            _trackingData["bldr_req"] = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
        }
    }
}
