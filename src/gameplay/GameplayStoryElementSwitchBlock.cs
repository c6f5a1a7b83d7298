using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Logic block that switches story elements of the level.
    /// </summary>
    public class GameplayStoryElementSwitchBlock
    {
        public void Setup(GameplayStoryElementSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GameplayStoryElementData> storyElements)
        {
            throw new NotImplementedException("J25");
        }
    }
}
