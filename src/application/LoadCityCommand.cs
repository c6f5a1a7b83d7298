/*
 * Moves the player to the city. It resolves the current city from user progress, selects that
 * city's content and shows the loading screen. It then refreshes config, checks for a forced
 * update, initializes payments and syncs user data, applies the command bucket and shared
 * inventory, and finally loads the "City" scene and starts CityRoot with the gameplay results,
 * which are null at launch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{

    public class LoadCityCommand : BaseAsyncCommand
    {

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public IPaymentService _paymentService { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public ContentService _contentService { private get; set; }

        public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters, bool isApplicationLaunch)
        {
            return StartCoroutine(Run(gameplayResultsParameters, isApplicationLaunch));
        }

        private IEnumerator Run(GameplayResultsParameters gameplayResultsParameters, bool isApplicationLaunch)
        {
            SBDebug.AddBreadcrumb("Load City");

            int currentCity = _userDataModel.progress.worldProgress.currentCity;
            WorldCitiesContentHelper worldCities = _contentService.GetWorldCities();
            // The city index stored in progress is mapped to its config to get the city id used
            // for content selection.
            var currentCityConfig = worldCities.GetCityContentForIndex(currentCity).GetWorldCityConfig();
            string cityId = currentCityConfig.cityId;

            // Content for the city is selected before the scene loads, so the city loader is set
            // up by the time CityRoot starts.
            yield return _contentService.SelectCity(cityId);

            ApplicationController.SetTimeScaleToOne();

            yield return _commandFactory.Get<ShowLoadingScreenCommand>().ExecuteAsync();

            // LoadingRoot is hidden only on launch; later city loads leave it unchanged.
            if (isApplicationLaunch)
            {
                LoadingRoot.Hide();
            }

            SbsService.AuthenticateSBS();

            // The config fetch and force-update check run again on every city load, not only at
            // launch.
            yield return _commandFactory.Get<ConfigServiceSwitchAndFetchCommand>().ExecuteAsync();
            yield return _commandFactory.Get<CheckForForceUpdateCommand>().ExecuteAsync();

            _paymentService.TryInitialize();

            yield return _commandFactory.Get<SyncUserDataCommand>().ExecuteAsync();

            _commandFactory.Get<ConsumeCommandBucketCommand>().Execute();
            _commandFactory.Get<ApplySharedInventoryCommand>().Execute();

            yield return StartCoroutine(LoadCityRoutine(gameplayResultsParameters));
        }

        IEnumerator LoadCityRoutine(GameplayResultsParameters gameplayResultsParameters)
        {
            // This load uses the default single mode, so only objects kept with DontDestroyOnLoad
            // survive it.
            AsyncOperation cityLoad = SceneManager.LoadSceneAsync("City");
            yield return cityLoad;

            // Prepare scene
            CityRoot cityRoot = SceneRoot.GetInstance<CityRoot>();
            yield return cityRoot.Startup(gameplayResultsParameters);
        }
    }
}
