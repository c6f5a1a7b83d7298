using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Records that the extended lives were bought and fills the lives up to the new maximum.
    /// </summary>
    public class UnlockExtendedLivesCommand : BaseCommand
    {
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public void Execute()
        {
            LivesModel livesModel = _userDataModel.inventory.livesModel;
            livesModel.hasBoughtExtendedLives = true;
            livesModel.lives = System.Math.Max(livesModel.lives, _configService.GetConfig<LivesConfig>().GetLivesMax(livesModel));
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
