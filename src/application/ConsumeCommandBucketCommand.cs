using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Applies the commands of the command bucket to the user data and empties it.
    /// </summary>
    public class ConsumeCommandBucketCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
