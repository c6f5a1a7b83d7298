/*
 * Creates each objective collectible at its grid cell and adds its grid node to the level model's
 * list. It records both the collectible and its grid node in the reference map under the config
 * id, where grid groups, ropes and lifting balloons can find them.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildObjectiveCollectiblesCommand : BaseCommand
    {
        #region Dependencies

        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public IObjectiveCollectibleEngine _objectiveCollectibleEngine { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            for (int i = 0; i < levelConfig.objectiveCollectibles.Count; i++)
            {
                ObjectiveCollectibleConfig config = levelConfig.objectiveCollectibles[i];

                ObjectiveCollectibleData data = new ObjectiveCollectibleData();
                _levelModel.gridNodeList.Add(data.GridNodeData);

                _objectiveCollectibleEngine.CreateCollectible(data, config.gridX, config.gridY);

                referenceMap.createdCollectibles[config.id] = data;
                // The same id keys both maps; in the grid node map it shares keys with grid bubble
                // list indices.
                referenceMap.createdGridNodes[config.id] = data.GridNodeData;
            }
        }
    }
}
