/*
 * Starts the application. Awake sets up error handling first, then SbsService, tracking and
 * localization. Start, which Unity runs after Awake, authenticates, starts the remaining services
 * and loads the Application scene additively behind the loading screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.applicationlauncher
{
    public class ApplicationLauncher : MonoBehaviour
    {
        public TrackingService trackingService;
        public FacebookService facebookService;
        public HelpshiftService helpshiftService;
        public ImageCacheService imageCacheService;
        public InitialLoadingScreenAnimatorBehaviour loadingScreen;

        private void Awake()
        {
            ErrorService.Instance.Init();
            SbsService.InitSBS();
            trackingService.Init();
            LocalizationService.Instance.Initialize();
        }

        private void Start()
        {
            SbsService.AuthenticateSBS();
            facebookService.Initialize();
            imageCacheService.Initialize();
            helpshiftService.Init();
            StartCoroutine(LoadApplicationRoutine());
        }

        private IEnumerator LoadApplicationRoutine()
        {
            // Keeps the screen from sleeping and targets 60 frames per second before loading
            // begins.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            UnityEngine.Application.targetFrameRate = 60;

            SBDebug.AddBreadcrumb("Load Application");
            LoadingRoot.Show(loadingScreen);
            // The coroutine resumes only after the additive load completes.
            yield return SceneManager.LoadSceneAsync("Application", LoadSceneMode.Additive);
        }
    }
}
