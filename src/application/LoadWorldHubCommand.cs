/*
 * Loads the world hub. It resets the time scale, waits for the loading screen, loads the
 * "WorldHub" scene in single mode and waits for WorldHubRoot to finish its startup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.worldhub;

namespace alsanor.spiritbubbles.application
{

    public class LoadWorldHubCommand : AsyncCommand
    {

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            SBDebug.AddBreadcrumb("Load WorldHub");
            ApplicationController.SetTimeScaleToOne();

            yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();

            AsyncOperation worldHubLoad = SceneManager.LoadSceneAsync("WorldHub");
            yield return worldHubLoad;

            WorldHubRoot worldHubRoot = SceneRoot.GetInstance<WorldHubRoot>();
            yield return worldHubRoot.Startup();
        }
    }
}
