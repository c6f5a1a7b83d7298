using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Syncs the user data with the server. A device without saved data takes the server's
    /// progress; the inventory is left to ApplySharedInventoryCommand.
    /// </summary>
    public class SyncUserDataCommand : AsyncCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public LocalUserDataService _localUserDataService { private get; set; }

        [Inject]
        public RemoteUserDataService _remoteUserDataService { private get; set; }

        protected override IEnumerator Run()
        {
            yield return _remoteUserDataService.Fetch();
            UserProgress remoteProgress = _remoteUserDataService.GetProgress();
            if (!_localUserDataService.HasSavedData() && remoteProgress != null)
            {
                SBDebug.AddBreadcrumb("Taking the user progress from the server");
                _userDataModel.progress = remoteProgress;
            }
            _localUserDataService.Save(_userDataModel);
        }
    }
}
