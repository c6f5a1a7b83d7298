/*
 * Fills the injected model in place instead of replacing it, so holders of the model see the
 * loaded data.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Fills UserDataModel from the saved user data, or with a new player's data.
    /// </summary>
    public class LoadUserDataCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public LocalUserDataService _localUserDataService { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        public void Execute()
        {
            if (_localUserDataService.HasSavedData())
            {
                _localUserDataService.Load(_userDataModel);
                // Returning here skips the new-player setup, so a saved lives count is never reset
                // to the maximum.
                return;
            }
            _userDataModel.progress = new UserProgress();
            _userDataModel.inventory = new UserInventory();
            // A new player starts with livesMax, so the lives config must already be available
            // from ConfigService.
            _userDataModel.inventory.livesModel.lives = _configService.GetConfig<LivesConfig>().livesMax;
        }
    }
}
