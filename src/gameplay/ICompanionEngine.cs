/*
 * Companion contract: Setup takes a Spine character wrapper, and companion animations are then
 * played on request.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICompanionEngine : IBaseEngine
    {
        void Setup(SpineCharacterWrapper character);
        void PlayCharacterAnimation(CompanionCharacterAnimation animation);
    }
}
