/*
 * Binds one switch config to a story element. Each value arriving on the block's logic inputs
 * turns that element on or off through the story element engine.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that switches story elements of the level.
    /// </summary>
    public class GameplayStoryElementSwitchBlock
    {
        [Inject] public IGameplayStoryElementEngine _gameplayStoryElementEngine { private get; set; }

        public void Setup(GameplayStoryElementSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GameplayStoryElementData> storyElements)
        {
            // Looked up once at setup, so an unknown storyElementId throws here rather than when
            // the switch fires.
            GameplayStoryElementData storyElement = storyElements[config.storyElementId];
            logicLineDeserializer.ListenToInputs(config.id, isOn => _gameplayStoryElementEngine.SetStoryElementActive(storyElement, isOn));
        }
    }
}
