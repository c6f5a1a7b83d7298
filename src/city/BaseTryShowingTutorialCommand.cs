/*
 * Shared base for commands that choose and run city tutorials. Subclasses start TutorialRoutine as
 * a coroutine. The routine raises the busy flag on the shared CityTutorialsModel, unlocks the
 * tutorial's features, and waits for the tutorial command to finish. It then records completion
 * and lowers the flag. CI_SkipTutorials lets CI builds complete listed tutorials without playing
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseTryShowingTutorialCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { protected get; set; }

        [Inject]
        public CityTutorialsModel _tutorialsModel { protected get; set; }

        public bool DidShowTutorial { get; protected set; }

        protected IEnumerator TutorialRoutine(BaseCityTutorial tutorial)
        {
            SBDebug.AddBreadcrumb("Starting tutorial: " + tutorial.tutorialId);
            // This flag is raised before anything else, so subclass Run methods that see it return
            // early instead of starting a second tutorial. It is lowered only after completion is
            // recorded.
            _tutorialsModel.isTutorialRunning = true;

            var tutorialCommand = _commandFactory.Get(tutorial.commandType) as BaseTutorialCommand;
            UnlockFeatures(tutorialCommand.FeatureUnlocks);

            yield return tutorialCommand.ExecuteAsync();

            _commandFactory.Get<CompleteTutorialCommand>().Execute(tutorial.tutorialId);
            _tutorialsModel.isTutorialRunning = false;
            SBDebug.AddBreadcrumb("Completed tutorial: " + tutorial.tutorialId);
        }

        protected void UnlockFeatures(List<string> features)
        {
            foreach (var feature in features)
            {
                _commandFactory.Get<UnlockFeatureCommand>().Execute(feature);
            }
        }

        /// <summary>
        /// Calls to this method are dropped from builds that do not define SPIRIT_BUBBLES_CI. Each
        /// tutorial whose id is in the debug ignore list gets its features unlocked and is marked
        /// complete without being played.
        /// </summary>
        [Conditional("SPIRIT_BUBBLES_CI")]
        protected void CI_SkipTutorials(List<BaseCityTutorial> tutorials)
        {
            foreach (var tutorial in tutorials)
            {
                if (DebugOptions.Instance.tutorialsToIgnore.Contains(tutorial.tutorialId))
                {
                    _commandFactory.Get<CompleteCityTutorialWithFeaturesCommand>().Execute(tutorial);
                }
            }
        }
    }
}
