/*
 * Shows the node-triggered tutorials of the current city one after another. Run exits at once if a
 * tutorial is already running and lets CI builds complete ignored tutorials. It then repeatedly
 * recomputes the valid list and plays the first entry through TutorialRoutine, since finishing one
 * tutorial can change which others qualify. The loop stops when none remain or when the current
 * context is no longer valid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class TryShowingCityTutorialsCommand : BaseTryShowingTutorialCommand
    {
        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public ContextModel _contextModel { private get; set; }

        /// <summary>
        /// Uses the same filter that Run uses for its first pick.
        /// </summary>
        public bool WillShowTutorial()
        {
            return GetValidTutorials().Count > 0;
        }

        public Coroutine ExecuteAsync()
        {
            return StartCoroutine(Run());
        }

        IEnumerator Run()
        {
            if (_tutorialsModel.isTutorialRunning)
            {
                yield break;
            }

            CI_SkipTutorials(Tutorials.GetCityNodeTutorials().ConvertAll<BaseCityTutorial>(tutorial => tutorial));
            var tryShowingNext = true;
            while (tryShowingNext == true)
            {
                // Shown one at a time. Next one on re-evaluation.
                var nextTutorials = GetValidTutorials();

                if (nextTutorials.Count > 0)
                {
                    var tutorial = nextTutorials[0];
                    yield return StartCoroutine(TutorialRoutine(tutorial));
                    DidShowTutorial = true;

                    // When the context changes during a tutorial, the remaining tutorials wait for
                    // a later run instead of playing here.
                    if (!_contextModel.IsCurrentContextValid())
                    {
                        tryShowingNext = false;
                    }
                }
                else
                {
                    tryShowingNext = false;
                }
            }
        }

        /// <summary>
        /// Keeps tutorials of the current city whose trigger holds and whose id is not completed,
        /// in the order Tutorials.GetCityNodeTutorials returns them. Run plays only index 0, so
        /// that order sets priority. An unknown trigger throws a UnityException.
        /// </summary>
        List<CityNodeTutorial> GetValidTutorials()
        {
            var validTutorials = new List<CityNodeTutorial>();
            var modelCity = _cityModel.city;

            foreach (var tutorial in Tutorials.GetCityNodeTutorials())
            {
                // Tutorials of other cities are skipped before their trigger is checked.
                if (tutorial.path.city != modelCity)
                    continue;

                var conditionSatisfied = false;
                switch(tutorial.trigger)
                {
                    case CityNodeTutorial.Trigger.LevelUnlocked:
                        conditionSatisfied = _cityModel.IsLevelUnlocked(tutorial.path);
                        break;
                    case CityNodeTutorial.Trigger.BuildingUnlocked:
                        conditionSatisfied = _cityModel.IsBuildingUnlocked(tutorial.path);
                        break;
                    case CityNodeTutorial.Trigger.BuildingHasEnoughBuilders:
                        conditionSatisfied = _cityModel.HasEnoughBuildersForBuilding(tutorial.path);
                        break;
                    default:
                        throw new UnityException("Unsupported trigger type: " + tutorial.trigger);
                }

                if (conditionSatisfied && !_cityModel.IsTutorialCompleted(tutorial.tutorialId))
                {
                    validTutorials.Add(tutorial);
                }
            }
            return validTutorials;
        }
    }
}
