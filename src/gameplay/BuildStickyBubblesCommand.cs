/*
 * Creates each configured sticky bubble at its grid cell and registers its grid node twice: in
 * LevelModel.gridNodeList, and under the config id in the shared reference map for later build
 * steps.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildStickyBubblesCommand : BaseCommand
    {
        [Inject]
        public IStickyBubbleEngine _stickyBubbleEngine
        {
            private get;
            set;
        }

        [Inject]
        public LevelModel _levelModel
        {
            private get;
            set;
        }

        public void Execute(LevelConfig levelConfig,
            LevelElementsReferenceMapping referenceMap)
        {
            for (var i = 0; i < levelConfig.stickyBubbles.Count; i++)
            {
                StickyBubbleConfig configEntry = levelConfig.stickyBubbles[i];

                var data = new StickyBubbleData();

                _stickyBubbleEngine.CreateStickyBubble(data, configEntry.gridX, configEntry.gridY);
                _levelModel.gridNodeList.Add(data.GridNodeData);
                // Indexer assignment: a duplicate id overwrites the earlier node in the map,
                // though both nodes stay in gridNodeList.
                referenceMap.createdGridNodes[configEntry.id] = data.GridNodeData;
            }
        }
    }
}
