/*
 * Marks a named feature as unlocked in the user's progress and saves user data. It does nothing
 * when the feature is already unlocked.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class UnlockFeatureCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public void Execute(string feature)
        {
            // The check avoids both a second unlock and a needless save for a feature that is
            // already unlocked.
            if (_userDataModel.progress.IsFeatureUnlocked(feature) == false)
            {
                _userDataModel.progress.UnlockFeature(feature);

                var saveCommand = _commandFactory.Get<SaveUserDataCommand>();
                saveCommand.Execute();
            }
        }
    }
}
