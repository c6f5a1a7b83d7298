/*
 * Creates the level's grid bubbles. Each bubble's color group is drawn at random from the level's
 * group probabilities, limited by the bubble's mask, and is then turned into a color through the
 * bubble color model. Each bubble's data joins the level model's grid node list. It is stored in
 * the reference map, created by the bubbles engine at its grid cell, and then given a hinge.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class BuildGridBubblesCommand : BaseCommand
	{
        # region Dependencies

        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public BubbleColorModel _bubbleColorModel { private get; set; }
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        #endregion
        
        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
		{
            int amountOfBubbles = levelConfig.bubbles.Count;
            for (int i = 0; i < amountOfBubbles; i++)
            {
                BubbleConfig bubbleConfig = levelConfig.bubbles[i];
                // The index returned by the generator is used directly as a ColorGroup value.
                ColorGroup group = (ColorGroup)RandomIndexGenerator.GetIndex(levelConfig.levelColorGroupProbabilties, bubbleConfig.colorGroupsMask);
                BubbleData bubbleData = BuildBubble(bubbleConfig, group);
                // Bubbles are keyed by their position in levelConfig.bubbles. Iron bubbles and
                // collectibles write the same grid node map keyed by config id.
                referenceMap.createdBubbles[i] = bubbleData;
                referenceMap.createdGridNodes[i] = bubbleData.GridNodeData;
                // The hinge is built after the bubble exists, using its data.
                _gameplayNoAllocCommands.BuildHingeForBubbleCommand.Execute(bubbleConfig.hinge.type, bubbleData);
            }
		}
        
        /// <summary>
        /// The group must have an entry in groupToColorMap. The node is registered in the level
        /// model before the engine creates the bubble.
        /// </summary>
        private BubbleData BuildBubble(BubbleConfig bubbleConfig, ColorGroup group)
        {
            BubbleData bubbleData = new BubbleData();

            BubbleColor color = _bubbleColorModel.groupToColorMap[group];
            bubbleData.color = color;
            bubbleData.GridNodeData.isWeakConnecting = bubbleConfig.isWeakConnecting;
            bubbleData.state = BubbleState.Grid;

            _levelModel.gridNodeList.Add(bubbleData.GridNodeData);

            _bubblesEngine.CreateBubble(new BubblesEngine.GridBubbleVO() {
                bubble = bubbleData,
                gridX = bubbleConfig.gridX,
                gridY = bubbleConfig.gridY
            });

            return bubbleData;
        }
    }
}
