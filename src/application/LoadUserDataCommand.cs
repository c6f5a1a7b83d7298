using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Fills UserDataModel from the saved user data, or with a new player's data.
    /// </summary>
    public class LoadUserDataCommand : BaseCommand
    {
        public void Execute()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
