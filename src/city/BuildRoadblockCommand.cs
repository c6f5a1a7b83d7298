/*
 * Builds a roadblock by giving an unbuilt city node an empty BuildingProgress through the city
 * model; a node that already has progress throws. The command stores the builders needed before
 * building under "bldr_req" and then finishes in one step with no coin spend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    public class BuildRoadblockTransaction : BaseCityTransaction
    {
        public BuildRoadblockTransaction(NodePath nodePath)
        {
            _nodePath = nodePath;
        }

        public override void Execute(CityConfig cityConfig, CityProgress cityProgress, Dictionary<string, object> trackingData)
        {
            if (cityProgress.GetBuildingProgress(_nodePath) != null)
            {
                throw new UnityException("This roadblock at " + _nodePath + " is built already! Can't build twice.");
            }

            // Having any progress entry, even an empty one, is what marks the roadblock as built,
            // and it is what the duplicate check above tests.
            BuildingProgress buildingProgress = new BuildingProgress();
            cityProgress.SetBuildingProgress(_nodePath, buildingProgress);
        }

        private NodePath _nodePath;
    }

    public class BuildRoadblockCommand : BaseCityTransactionAsyncCommand
    {
        public BuildRoadblockCommand()
        {
        }

        protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            _cityModel.ModifyCity(new BuildRoadblockTransaction(nodePath), _trackingData);

            // Finishes in the same frame; WasSuccessful stays true, so the base class always
            // tracks and saves unless ModifyCity throws.
            yield break;
           
        }

        protected override string GetTransactionNameForTracking()
        {
            return "build_roadblock";
        }

        protected override void AddTrackingParametersBeforeTransaction(NodePath nodePath)
        {
            // Read before the transaction, while the node is still unbuilt.
            int buildersNeededBefore = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
            _trackingData["bldr_req"] = buildersNeededBefore;
        }
    }
}
