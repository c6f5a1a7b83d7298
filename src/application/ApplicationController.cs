/*
 * Routes scene-switch requests for the application. It subscribes to the load signals in
 * ApplicationSignals, and each handler checks ContextModel first. If the current context is valid,
 * the handler invalidates it and runs the matching load command; otherwise it only logs a warning.
 * The loaded scene reports back through contextFinishedLoading, which makes the context valid
 * again. Launch runs the startup command sequence on the coroutine runner, and the static Reset
 * tears the application down and reloads it.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using strange.extensions.context.impl;
using System.Collections;
using UnityEngine;
using System.Diagnostics;
using DG.Tweening;

namespace alsanor.spiritbubbles.application
{
    public class ApplicationController : BaseCommandController
    {
        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }

        [Inject]
        public ContextModel _contextModel { private get; set; }

        /// <summary>
        /// Each listener added here is removed in OnDeconstruct, so both lists must be kept in
        /// step.
        /// </summary>
        protected override void OnPostConstruct()
        {
            _applicationSignals.loadGameplaySignal.AddListener(LoadGameplay);
            _applicationSignals.loadCitySignal.AddListener(LoadCity);
            _applicationSignals.loadWorldHubSignal.AddListener(LoadWorldHub);
            _applicationSignals.loadListOfScreensSignal.AddListener(LoadListOfScreens);

            _applicationSignals.contextFinishedLoading.AddListener(HandleContextFinishedLoading);
        }

        protected override void OnDeconstruct()
        {
            _applicationSignals.loadGameplaySignal.RemoveListener(LoadGameplay);
            _applicationSignals.loadCitySignal.RemoveListener(LoadCity);
            _applicationSignals.loadWorldHubSignal.RemoveListener(LoadWorldHub);
            _applicationSignals.loadListOfScreensSignal.RemoveListener(LoadListOfScreens);

            _applicationSignals.contextFinishedLoading.RemoveListener(HandleContextFinishedLoading);
        }

        public void Launch()
        {
            _coroutineRunner.StartRoutine(LaunchRoutine());
        }

        /// <summary>
        /// The config fetch and the force-update check are awaited before the synchronous data and
        /// bucket commands run. Launch then loads the city with no results and isApplicationLaunch
        /// true. This path bypasses the ContextModel guard, which is still empty at that point.
        /// </summary>
        IEnumerator LaunchRoutine()
        {
            yield return _commandFactory.Get<ConfigServiceSwitchAndFetchCommand>().ExecuteAsync();
            yield return _commandFactory.Get<CheckForForceUpdateCommand>().ExecuteAsync();

            _commandFactory.Get<LoadUserDataCommand>().Execute();
            _commandFactory.Get<LoadCommandBucketCommand>().Execute();
            _commandFactory.Get<ApplicationReadyForTrackingCommand>().Execute();
            _commandFactory.Get<ApplicationReadyForPaymentsCommand>().Execute();
            _commandFactory.Get<UpdateDeviceBasedPlayerSpendingCommand>().Execute();

            yield return _commandFactory.Get<LoadCityCommand>().ExecuteAsync(null, true);
        }

        void HandleContextFinishedLoading(string contextName)
        {
            _contextModel.HandleContextFinishedLoading(contextName);
        }

        /// <summary>
        /// The context is invalidated before the command starts. A second request arriving while
        /// the scene loads therefore finds it invalid and only logs, until the new scene dispatches
        /// contextFinishedLoading. For example, a double tap on a level start loads gameplay once.
        /// </summary>
        void LoadGameplay(GameplayStartParameters data)
        {
            if (_contextModel.IsCurrentContextValid())
            {
                _contextModel.InvalidateCurrentContext();
                _commandFactory.Get<LoadGameplayCommand>().ExecuteAsync(data);
            } else
            {
                SBDebug.LogWarning("Trying to load Gameplay with invalid context");
            }
        }

        void LoadCity(GameplayResultsParameters gameplayResultsParameters)
        {
            if (_contextModel.IsCurrentContextValid())
            {
                _contextModel.InvalidateCurrentContext();
                _commandFactory.Get<LoadCityCommand>().ExecuteAsync(gameplayResultsParameters, false);
            }
            else
            {
                SBDebug.LogWarning("Trying to load City with invalid context");
            }
        }

        void LoadWorldHub()
        {
            if (_contextModel.IsCurrentContextValid())
            {
                _contextModel.InvalidateCurrentContext();
                _commandFactory.Get<LoadWorldHubCommand>().ExecuteAsync();
            }
            else
            {
                SBDebug.LogWarning("Trying to load WorldHub with invalid context");
            }
        }

        /// <summary>
        /// Because the method below is [Conditional], this call is compiled out unless
        /// SPIRIT_BUBBLES_CI is defined, so the signal does nothing in other builds.
        /// </summary>
        void LoadListOfScreens()
        {
            CI_LoadListOfScreens();
        }

        [Conditional("SPIRIT_BUBBLES_CI")]
        void CI_LoadListOfScreens()
        {
            if (_contextModel.IsCurrentContextValid())
            {
                _contextModel.InvalidateCurrentContext();
                _commandFactory.Get<LoadListOfScreensCommand>().ExecuteAsync();
            }
            else
            {
                SBDebug.LogWarning("Trying to load ListOfScreens with invalid context");
            }
        }

        /// <summary>
        /// Every load command calls this before switching scenes, so a time scale changed in the
        /// previous scene does not carry over.
        /// </summary>
        public static void SetTimeScaleToOne()
        {
            Time.timeScale = 1.0f;
        }

        /// <summary>
        /// Reset clears the config fetch time and kills every tween without completing it. It then
        /// resets tracking and payment through the scene's ApplicationServicesHolder, if one
        /// exists, and hides the loading overlay. Finally it destroys every ApplicationRoot object
        /// and clears Context.firstContext, so the context created after RestartApplication reloads
        /// the "Application" scene is treated as the first one.
        /// </summary>
        public static void Reset()
        {
            SBDebug.AddBreadcrumb("ApplicationController::Reset");
            ConfigService.ResetSuccessfulFetchTime();
            DOTween.KillAll(false);

            ApplicationServicesHolder applicationServicesHolder = ApplicationServicesHolder.FindInstance();
            if (applicationServicesHolder != null)
            {
                ITrackingService trackingService = applicationServicesHolder.TrackingService;
                if (trackingService != null)
                {
                    trackingService.Reset();
                }
                IPaymentService paymentService = applicationServicesHolder.PaymentService;
                if (paymentService != null)
                {
                    paymentService.Reset();
                }
            }

            LoadingRoot.ForceHide();
            ApplicationRoot[] applicationRoots = Object.FindObjectsOfType<ApplicationRoot>();
            foreach (ApplicationRoot applicationRoot in applicationRoots)
            {
                Object.Destroy(applicationRoot.gameObject);
            }

            Context.firstContext = null;
            RestartApplication.Restart();
        }
    }
}
