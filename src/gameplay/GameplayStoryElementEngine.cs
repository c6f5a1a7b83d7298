using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the level's story elements.
    /// </summary>
    public class GameplayStoryElementEngine : BaseEngine, IGameplayStoryElementEngine
    {
        public void CreateStoryElement(GameplayStoryElementData data, GameplayStoryElementConfig config)
        {
            throw new NotImplementedException("J25");
        }
    }
}
