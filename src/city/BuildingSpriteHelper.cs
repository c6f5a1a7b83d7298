/*
 * Returns a building node's sprite by mapping its branch to a branch name through the city model,
 * then reading the renderer of the CityBackgroundRoot setup behaviour for that name and level.
 */
#pragma warning restore 01591
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public class BuildingSpriteHelper : IBuildingSpriteHelper
    {
        public Sprite GetSprite(NodePath nodePath, CityModel cityModel)
        {
            CityBackgroundRoot cityBackgroundRoot = foundation.SceneRoot.GetInstance<CityBackgroundRoot>();
            config.CityBranchRootConfig branchConfig = cityModel.GetBranchRootConfig(nodePath.branch);
            BuildingNodeSetupBehaviour setupBehaviour = cityBackgroundRoot.GetBuildingSetupBehaviour(branchConfig.branchName, nodePath.level);
            return setupBehaviour.buildingRenderer.sprite;
        }

    }
}
