/*
 * Creates each story element in the level and gives its data the configured element type. It
 * records that data in the reference map under the config id, where the logic builder's story
 * element switches look it up, and asks the engine to create it.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildGameplayStoryElementsCommand : BaseCommand 
    {
        #region Dependencies

        [Inject] public IGameplayStoryElementEngine _gameplayStoryElementEngine { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            for (int i = 0; i < levelConfig.storyElements.Count; ++i)
            {
                GameplayStoryElementConfig storyElementConfig = levelConfig.storyElements[i];

                GameplayStoryElementData storyElementData = new GameplayStoryElementData { elementType = storyElementConfig.elementType };
                // A repeated config id replaces the earlier entry.
                referenceMap.createdStoryElements[storyElementConfig.id] = storyElementData;

                _gameplayStoryElementEngine.CreateStoryElement(storyElementData, storyElementConfig);
            }
        }
    }
}
