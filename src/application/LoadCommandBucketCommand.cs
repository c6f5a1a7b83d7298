using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Loads the server-granted commands waiting to be applied into CommandBucketModel.
    /// </summary>
    public class LoadCommandBucketCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
