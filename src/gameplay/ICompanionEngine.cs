using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICompanionEngine : IBaseEngine
    {
        void PlayCharacterAnimation(CompanionCharacterAnimation animation);
    }
}
