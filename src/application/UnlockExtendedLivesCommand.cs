using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Records that the extended lives were bought.
    /// </summary>
    public class UnlockExtendedLivesCommand : BaseCommand
    {
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public void Execute()
        {
            _userDataModel.inventory.livesModel.hasBoughtExtendedLives = true;
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
