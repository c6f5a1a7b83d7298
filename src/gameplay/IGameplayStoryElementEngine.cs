/*
 * Story element contract: creates an element from its data and config, then switches it on or off
 * by that same data.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IGameplayStoryElementEngine : IBaseEngine
    {
        void CreateStoryElement(GameplayStoryElementData data, GameplayStoryElementConfig config);
        void SetStoryElementActive(GameplayStoryElementData data, bool isActive);
    }
}
