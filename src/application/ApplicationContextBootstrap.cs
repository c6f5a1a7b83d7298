/*
 * Starts the application when the bootstrap object wakes. Awake first keeps the object alive
 * across scene loads and creates the context. It then binds configs assigned in the inspector,
 * services found in the loaded scene, engines and injector-built singletons. After that it starts
 * the context, injects into scene objects the injector did not create, and calls
 * LaunchApplication. LaunchApplication initializes the services in a fixed order and then hands
 * control to ApplicationController.Launch.
 */
using alsanor.spiritbubbles.foundation;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.application
{

    public class ApplicationContextBootstrap : foundation.ContextView
    {

        public CoroutineRunner coroutineRunner;
        public ApplicationRoot applicationRoot;
        public FeatureFlagsContainer featureFlagsContainer;
        public ApplicationServicesHolder applicationServicesHolder;

        [Header("Description configs")]
        public ResourceDescriptionConfig resourceDescriptions;
        public CoinsShopDescriptionsConfig coinsShopDescriptions;
        public BoostDescriptionConfig boostDescriptions;
        public DailyChallengeItemDescriptionsConfig dailyChallengeItemDescriptions;
        public CharacterDescriptionsConfig characterDescriptionsConfig;

        [Header("Engines")]
        public TimerServiceEngine timerServiceEngine;
        public AudioEngine audioEngine;
        public BlockInputEngine blockInputEngine;
        public LocalNotificationServiceEngine localNotificationServiceEngine;

        void Awake()
        {
            // Without this the bootstrap would be destroyed by single-mode scene loads such as the
            // "City" load, taking the context's view with it.
            Object.DontDestroyOnLoad(this);

            ApplicationContext context = new ApplicationContext(this);
            Context contextToRemember = context;

            // Bindings marked CrossContext are visible to other contexts that share this injector.
            // Unmarked ones, such as ApplicationTrackingParameterProvider, CoroutineRunner,
            // ApplicationRoot, ApplicationServicesHolder, IBlockInputEngine and
            // PaymentServiceListener, resolve only here.
            var crossContextBinder = context.injectionBinder;
            crossContextBinder.Bind<IResourceDescriptionConfig>().ToValue(resourceDescriptions).CrossContext();
            crossContextBinder.Bind<ICoinsShopDescriptionsConfig>().ToValue(coinsShopDescriptions).CrossContext();
            crossContextBinder.Bind<IBoostDescriptionConfig>().ToValue(boostDescriptions).CrossContext();
            crossContextBinder.Bind<IDailyChallengeItemDescriptionsConfig>().ToValue(dailyChallengeItemDescriptions).CrossContext();
            crossContextBinder.Bind<ICharacterDescriptionsConfig>().ToValue(characterDescriptionsConfig).CrossContext();

            // Each FindObjectOfType service must already exist as an active component in a loaded
            // scene. FindObjectOfType returns null when none is found, and picks an arbitrary one
            // when there are several.
            TrackingService trackingService = GameObject.FindObjectOfType<TrackingService>();
            crossContextBinder.Bind<ITrackingService>().ToValue(trackingService).CrossContext();
            crossContextBinder.Bind<ApplicationTrackingParameterProvider>().ToSingleton();

            var facebookService = GameObject.FindObjectOfType<FacebookService>();
            crossContextBinder.Bind<IFacebookService>().ToValue(facebookService).CrossContext();

            var achievementService = GameObject.FindObjectOfType<AchievementsService>();
            crossContextBinder.Bind<IAchievementsService>().ToValue(achievementService).CrossContext();

            var imageCacheService = GameObject.FindObjectOfType<ImageCacheService>();
            crossContextBinder.Bind<IImageCacheService>().ToValue(imageCacheService).CrossContext();

            crossContextBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);

            crossContextBinder.Bind<ApplicationRoot>().ToValue(applicationRoot);
            crossContextBinder.Bind<FeatureFlags>().ToValue(featureFlagsContainer.featureFlags).CrossContext();
            crossContextBinder.Bind<ApplicationServicesHolder>().ToValue(applicationServicesHolder);

            crossContextBinder.Bind<ITimerServiceEngine>().ToValue(timerServiceEngine).CrossContext();
            crossContextBinder.Bind<IAudioEngine>().ToValue(audioEngine).CrossContext();
            crossContextBinder.Bind<ILocalNotificationServiceEngine>().ToValue(localNotificationServiceEngine).CrossContext();
            crossContextBinder.Bind<IBlockInputEngine>().ToValue(blockInputEngine);

            // These singletons are built by the injector on request, and LaunchApplication
            // requests each of them to force creation and call Init.
            crossContextBinder.Bind<ConfigService>().ToSingleton().CrossContext();
            crossContextBinder.Bind<LocalUserDataService>().ToSingleton().CrossContext();
            crossContextBinder.Bind<RemoteUserDataService>().ToSingleton().CrossContext();
            crossContextBinder.Bind<LocalCommandBucketService>().ToSingleton().CrossContext();
            crossContextBinder.Bind<RemoteCommandBucketService>().ToSingleton().CrossContext();

            crossContextBinder.Bind<ContentService>().ToSingleton().CrossContext();

            // This service is constructed here and registered as a ready-made value, unlike the
            // injector-built singletons above.
            var userSettingsService = new UserSettingsService();
            crossContextBinder.Bind<IUserSettingsService>().ToValue(userSettingsService).CrossContext();

            var paymentService = GameObject.FindObjectOfType<PaymentService>();
            crossContextBinder.Bind<IPaymentService>().ToValue(paymentService).CrossContext();
            crossContextBinder.Bind<PaymentServiceListener>().ToSingleton();

            var helpshiftService = GameObject.FindObjectOfType<HelpshiftService>();
            crossContextBinder.Bind<IHelpshiftService>().ToValue(helpshiftService).CrossContext();

            var socialIdentityService = GameObject.FindObjectOfType<SocialIdentityService>();
            crossContextBinder.Bind<ISocialIdentityService>().ToValue(socialIdentityService).CrossContext();

            var videoAdsService = GameObject.FindObjectOfType<VideoAdsService>();
            crossContextBinder.Bind<IVideoAdsService>().ToValue(videoAdsService).CrossContext();

            var alsanor3XLinkService = GameObject.FindObjectOfType<AlsanorNetworkXLinkService>();
            crossContextBinder.Bind<IAlsanorNetworkXLinkService>().ToValue(alsanor3XLinkService).CrossContext();

            // Start runs only after every binding is in place. The three objects below are scene
            // objects, so their [Inject] members are filled by hand afterwards. OnPostConstruct is
            // called only once applicationRoot has been injected.
            contextToRemember.Start();
            crossContextBinder.injector.Inject(applicationRoot);
            crossContextBinder.injector.Inject(featureFlagsContainer.featureFlags);
            crossContextBinder.injector.Inject(applicationServicesHolder);

            applicationRoot.OnPostConstruct();
            LaunchApplication(crossContextBinder);
        }

        /// <summary>
        /// The order matters. ConfigService is initialized first because its VideoAdsConfig is read
        /// at the end. The data, command-bucket, content and settings services are initialized
        /// before ApplicationController.Launch starts the launch coroutine that uses them.
        /// </summary>
        private void LaunchApplication(ICrossContextInjectionBinder injectionBinder)
        {
            // Force the initialization of all services
            ConfigService configService = injectionBinder.GetInstance<ConfigService>();

            configService.Init();
            injectionBinder.GetInstance<LocalUserDataService>().Init();
            injectionBinder.GetInstance<RemoteUserDataService>().Init();
            injectionBinder.GetInstance<LocalCommandBucketService>().Init();
            injectionBinder.GetInstance<RemoteCommandBucketService>().Init();
            injectionBinder.GetInstance<ContentService>().Init();
            injectionBinder.GetInstance<IUserSettingsService>().Init();
            injectionBinder.GetInstance<ApplicationController>().Launch();
            injectionBinder.GetInstance<ISocialIdentityService>().Initialize();

            // The video ads service receives the device blacklist from the config loaded by
            // configService.Init above.
            var blackList = configService.GetConfig<VideoAdsConfig>().deviceBlacklist;
            injectionBinder.GetInstance<IVideoAdsService>().Init(blackList);

            // The session start is recorded and saved to local history right away.
            LocalHistory.Instance.OnStartSession();
            LocalHistory.Save();
        }
    }
}
