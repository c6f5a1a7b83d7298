/*
 * Creates each configured iron bubble. Its data carries only the weak-connecting flag, and the
 * iron bubble engine places it at its grid cell. Its grid node then joins the level model's list
 * and the reference map under the config id, where ropes and lifting balloons can name it.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildIronBubblesCommand : BaseCommand
    {
        #region Dependencies

        [Inject] public IIronBubbleEngine _ironBubbleEngine { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            for (int i = 0; i < levelConfig.ironBubbles.Count; i++)
            {
                IronBubbleConfig ironBubbleConfig = levelConfig.ironBubbles[i];
                IronBubbleData ironBubbleData = CreateDataFromConfig(ironBubbleConfig);
                _ironBubbleEngine.CreateIronBubble(ironBubbleData, ironBubbleConfig.gridX, ironBubbleConfig.gridY);
                _levelModel.gridNodeList.Add(ironBubbleData.GridNodeData);

                // The key is the config id, in the same map where grid bubbles are keyed by list
                // index.
                referenceMap.createdGridNodes[ironBubbleConfig.id] = ironBubbleData.GridNodeData;
            }
        }

        private IronBubbleData CreateDataFromConfig(IronBubbleConfig config)
        {
            IronBubbleData data = new IronBubbleData();
            data.GridNodeData.isWeakConnecting = config.isWeakConnecting;

            return data;
        }
    }
}
