using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Applies the inventory shared through the server to the local inventory.
    /// </summary>
    public class ApplySharedInventoryCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
