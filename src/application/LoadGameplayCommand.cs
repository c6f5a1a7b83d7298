/*
 * Loads a level. It leaves a breadcrumb naming the level, resets the time scale, waits for the
 * loading screen, loads the "Gameplay" scene in single mode and waits for GameplayRoot to start
 * with the given parameters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{

    public class LoadGameplayCommand : BaseAsyncCommand
    {

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public Coroutine ExecuteAsync(GameplayStartParameters data)
        {
            return StartCoroutine(Run(data));
        }

        private IEnumerator Run(GameplayStartParameters data)
        {
            string loadingMessage = "Loading level: " + data.levelName;
            // Example: level "L" with a valid tier path logs "Loading level: L, nodePath: …, tier:
            // …"; without one, only the level name is logged.
            if (data.tierPath.IsValid())
            {
                loadingMessage += ", nodePath: " + data.tierPath.nodePath + ", tier: " + data.tierPath.tier;
            }
            SBDebug.AddBreadcrumb(loadingMessage);
            ApplicationController.SetTimeScaleToOne();

            yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();

            AsyncOperation gameplayLoad = SceneManager.LoadSceneAsync("Gameplay");
            yield return gameplayLoad;

            GameplayRoot gameplayRoot = SceneRoot.GetInstance<GameplayRoot>();
            yield return gameplayRoot.Startup(data);
        }
    }

}
