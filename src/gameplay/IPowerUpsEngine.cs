/*
 * Power-ups contract; its only member exposes the fire bomb sub-engine.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IPowerUpsEngine : IBaseEngine
    {
        FireBombSubEngine FireBombSubEngine { get; }
    }
}
