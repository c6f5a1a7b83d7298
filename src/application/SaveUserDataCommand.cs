using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Writes the user data locally and to the server.
    /// </summary>
    public class SaveUserDataCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
