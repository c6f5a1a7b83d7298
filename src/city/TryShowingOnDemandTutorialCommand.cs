/*
 * Runs at most one on-demand tutorial for a context the caller supplies. Run returns at once if a
 * tutorial is already running, and lets CI builds complete ignored tutorials. It then takes the
 * first tutorial of the current city whose trigger holds and which is not completed. While that
 * tutorial plays, the context is stored on CityTutorialsModel, and it is cleared afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class TryShowingOnDemandTutorialCommand : BaseTryShowingTutorialCommand
    {
        [Inject]
        public CityModel _cityModel { private get; set; }

        public Coroutine ExecuteAsync(OnDemandTutorialContext tutorialContext)
        {
            return StartCoroutine(Run(tutorialContext));
        }

        IEnumerator Run(OnDemandTutorialContext tutorialContext)
        {
            if (_tutorialsModel.isTutorialRunning)
            {
                yield break;
            }

            CI_SkipTutorials(Tutorials.GetCityOnDemandTutorials().ConvertAll<BaseCityTutorial>(tutorial => tutorial));
            var validTutorial = GetValidTutorial(tutorialContext);
            if (validTutorial != null)
            {
                _tutorialsModel.currentOnDemandTutorialContext = tutorialContext;
                yield return StartCoroutine(TutorialRoutine(validTutorial));
                _tutorialsModel.currentOnDemandTutorialContext = null;
                DidShowTutorial = true;
            }
        }

        /// <summary>
        /// Returns the first match in Tutorials.GetCityOnDemandTutorials order, or null when none
        /// qualifies. As a side effect it writes missingResourceTypes into the passed context.
        /// </summary>
        CityOnDemandTutorial GetValidTutorial(OnDemandTutorialContext tutorialContext)
        {
            var modelCity = _cityModel.city;

            foreach (var tutorial in Tutorials.GetCityOnDemandTutorials())
            {
                if (tutorial.city != modelCity)
                    continue;

                var conditionSatisfied = false;
                switch (tutorial.trigger)
                {
                    case CityOnDemandTutorial.Trigger.NotEnoughResourcesForMonument:
                        // Only the build-monument screen can satisfy this trigger. Any other
                        // context leaves it false.
                        if (tutorialContext.isOpeningBuildMonumentScreen)
                        {
                            var monumentConfig = _cityModel.cityConfig.GetMonumentNodeConfig(tutorialContext.nodePath);

                            var buildPrice = monumentConfig.GetBuildPrice();
                            var resources = _cityModel.GetResources();
                            // The trigger holds when the held resources do not cover the build
                            // price. For example, a price of 5 of type A and 3 of type B, with 5 A
                            // and 1 B held, fails the containment check. The types from
                            // GetMissingResources are then recorded on the context.
                            conditionSatisfied = !resources.ContainsResourceCollection(buildPrice);
                            if (conditionSatisfied)
                            {
                                var missingResources = resources.GetMissingResources(buildPrice);
                                tutorialContext.missingResourceTypes = missingResources.GetResources().ConvertAll((resource) => resource.type);
                            }
                        }
                        break;
                    default:
                        throw new UnityException("Unsupported trigger type: " + tutorial.trigger);
                }

                if (conditionSatisfied && !_cityModel.IsTutorialCompleted(tutorial.tutorialId))
                {
                    return tutorial;
                }
            }
            return null;
        }
    }
}
