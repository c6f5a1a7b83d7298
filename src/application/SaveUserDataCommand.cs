/*
 * Saves the user data model to the local file store first and then to the server buckets. The
 * remote save returns without writing when the player is not authenticated, but the local copy is
 * written regardless.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Writes the user data locally and to the server.
    /// </summary>
    public class SaveUserDataCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public LocalUserDataService _localUserDataService { private get; set; }

        [Inject]
        public RemoteUserDataService _remoteUserDataService { private get; set; }

        public void Execute()
        {
            _localUserDataService.Save(_userDataModel);
            _remoteUserDataService.Save(_userDataModel);
        }
    }
}
