/*
 * Loads the "ListOfScreens" scene, available only in builds with the CI symbol. It wires the
 * scene's close button to request the city with no results and reports the context as loaded.
 * Unlike the other load commands, it shows no loading screen and leaves the time scale as it is.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.listofscreens;
using System.Collections;
using UnityEngine.SceneManagement;

namespace alsanor.spiritbubbles.application
{

    public class LoadListOfScreensCommand : AsyncCommand
    {

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        protected override IEnumerator Run()
        {
            SBDebug.AddBreadcrumb("Load ListOfScreens");
            yield return SceneManager.LoadSceneAsync("ListOfScreens");

            // The scene reports itself loaded so later switches are accepted; close returns to the
            // city.
            SceneRoot.GetInstance<ListOfScreensRoot>().closeButton.AddClickListener(() => _applicationSignals.loadCitySignal.Dispatch(null));
            _applicationSignals.contextFinishedLoading.Dispatch("ListOfScreens");
        }
    }
}
