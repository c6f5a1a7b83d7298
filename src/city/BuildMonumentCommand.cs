/*
 * Builds a monument on a city node and may advance world progress. The transaction refuses a node
 * that already has progress and records the monument's configured build price as resources spent.
 * After applying it, the command sends a funnel step when the node is the first configured
 * monument of city 1, branch 1. It also raises citiesUnlocked by one when the node ends its city
 * and that city is the highest unlocked one. The command runs in one step with no spend of its
 * own.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    public class BuildMonumentTransaction : BaseCityTransaction
    {
        public BuildMonumentTransaction(NodePath nodePath)
        {
            _nodePath = nodePath;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, System.Collections.Generic.Dictionary<string, object> trackingData)
        {
            if (cityProgress.GetBuildingProgress(_nodePath) != null)
            {
                throw new UnityEngine.UnityException("This monument at " + _nodePath + " is built already! Can't build twice.");
            }

            MonumentNodeConfig monumentNodeConfig = cityConfig.GetMonumentNodeConfig(_nodePath);
            BuildingProgress buildingProgress = new BuildingProgress();
            // The build price from the node config is stored as spent on the new progress entry.
            buildingProgress.resourcesSpent.AddResourceCollection(monumentNodeConfig.GetBuildPrice());
            cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
        }

        private readonly NodePath _nodePath;
    }

    public class BuildMonumentCommand : BaseCityTransactionAsyncCommand
    {
        public BuildMonumentCommand()
        {
        }

        protected override System.Collections.IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            _cityModel.ModifyCity(new BuildMonumentTransaction(nodePath), _trackingData);

            // Runs after ModifyCity, so the funnel step is sent only once the build did not throw.
            TrackFunnel(nodePath);

            UnlockNextCityIfLastMonumentBuilt(nodePath);

            yield break;
        }

        private void TrackFunnel(NodePath nodePath)
        {
            // Checks city and branch first, so the monument list is only looked at for city 1,
            // branch 1.
            if (nodePath.city == 1 && nodePath.branch == 1)
            {
                // An empty monument list gives null and the check below is skipped.
                MonumentNodeConfig firstMonument = _cityModel.cityConfig.monuments.Count > 0 ? _cityModel.cityConfig.monuments[0] : null;
                if (firstMonument != null  && firstMonument.path == nodePath)
                {
                    _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.bridge_build);
                }
            }
        }

        private void UnlockNextCityIfLastMonumentBuilt(NodePath nodePath)
        {
            // Matching citiesUnlocked means only the end of the newest unlocked city counts.
            // Example: with citiesUnlocked 2, finishing city 2 makes it 3, while finishing city 1
            // leaves it at 2.
            if (_cityModel.IsBuildingEndOfCity(nodePath) && nodePath.city == _userDataModel.progress.worldProgress.citiesUnlocked)
            {
                _userDataModel.progress.worldProgress.citiesUnlocked += 1;
                // Saves right away; the base class saves once more after tracking.
                _commandFactory.Get<SaveUserDataCommand>().Execute();
            }
        }

        protected override string GetTransactionNameForTracking()
        {
            return "build_monument";
        }
    }
}
