using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Records that the extended lives were bought.
    /// </summary>
    public class UnlockExtendedLivesCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J33");
        }
    }
}
