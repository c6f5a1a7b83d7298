/*
 * Rope contract: creates a rope from its config and data, unculls it, and destroys it.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IRopesEngine : IBaseEngine
    {
        void CreateRope(RopeConfig config, RopeData rope);
        void UncullRope(RopeData rope);
        void DestroyRope(RopeData rope);
    }
}
