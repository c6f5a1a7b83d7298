/*
 * Completes a city tutorial without playing it. The tutorial's command is fetched only to read its
 * FeatureUnlocks. Each listed feature is unlocked, then the tutorial id is marked complete, which
 * matches what TutorialRoutine does around a played tutorial.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CompleteCityTutorialWithFeaturesCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public void Execute(BaseCityTutorial tutorial)
        {
            var tutorialCommand = _commandFactory.Get(tutorial.commandType) as BaseTutorialCommand;
            foreach (var feature in tutorialCommand.FeatureUnlocks)
            {
                _commandFactory.Get<UnlockFeatureCommand>().Execute(feature);
            }
            _commandFactory.Get<CompleteTutorialCommand>().Execute(tutorial.tutorialId);
        }
    }
}
