/*
 * Turns scene components set in the Inspector into the values behind the gameplay context's
 * interfaces. OnAwake keeps a strict order. First the context is created and its binder cached.
 * Then the coroutine runner, the grid and each engine are bound by value, and the context is
 * started. Only after that is the GameplayRoot bound, injected and post-constructed by hand.
 * OnDestroy hands the end of the scene to the context's OnRemove.
 */
using strange.extensions.injector.api;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Root of the Gameplay scene: binds the scene's engines, starts the GameplayContext, then
    /// injects the GameplayRoot that LoadGameplayCommand starts the level through.
    /// </summary>
    public class GameplayContextBootstrap : ChildContextBootstrap
    {
        /// <summary>
        /// Bound by value in OnAwake, so anything injecting CoroutineRunner gets this component.
        /// </summary>
        public CoroutineRunner coroutineRunner;
        /// <summary>
        /// Not created by the binder; OnAwake binds and injects it after the context starts.
        /// </summary>
        public GameplayRoot gameplayRoot;
        public BlockInputEngine blockInputEngine;
        public HexGrid hexGrid;

        /// <summary>
        /// Each engine field below is bound to its matching interface in BindEngines.
        /// </summary>
        [Header("Engines")]
        public UpdateEngine updateEngine;
        public GameplayInputEngine gameplayInputEngine;
        public GameplayCameraEngine gameplayCameraEngine;
        public LevelScrollEngine levelScrollEngine;
        public LevelBackgroundEngine levelBackgroundEngine;
        public CameraShakeEngine cameraShakeEngine;
        public CannonEngine cannonEngine;
        public CompanionEngine companionEngine;
        public BubblesEngine bubblesEngine;
        public GridNodeEngine gridNodeEngine;
        public GridNodeOnScreenSensorEngine gridNodeOnScreenSensorEngine;
        public LevelBottomSensorEngine levelBottomSensorEngine;
        public HingesEngine hingesEngine;
        public IronBubbleEngine ironBubbleEngine;
        public IronMagnetEngine ironMagnetEngine;
        public StickyBubbleEngine stickyBubbleEngine;
        public SpikesEngine spikesEngine;
        public BouncersEngine bouncersEngine;
        public LiftingBalloonEngine liftingBalloonEngine;
        public RopesEngine ropesEngine;
        public TurbineEngine turbineEngine;
        public GameplayStoryElementEngine gameplayStoryElementEngine;
        public PowerUpsEngine powerUpsEngine;
        public CauldronsEngine cauldronsEngine;
        public ObjectiveBalloonEngine objectiveBalloonEngine;
        public ObjectiveCollectibleEngine objectiveCollectibleEngine;
        public FireObjectiveEngine fireObjectiveEngine;
        public MineCartObjectiveEngine mineCartObjectiveEngine;
        public PigeonHouseEngine pigeonHouseEngine;
        public OverlayEffectsEngine overlayEffectsEngine;
        public TapTargetOverlayEngine tapTargetOverlayEngine;
        public ScrollingOverlayEffectsEngine scrollingOverlayEffectsEngine;
        public FireballCannonEngine fireballCannonEngine;
        public FireballProjectileEngine fireballProjectileEngine;
        public BombRushButtonEngine bombRushButtonEngine;

        /// <summary>
        /// Kept from the context so BindEngines and Bind can add values to it.
        /// </summary>
        private IInjectionBinder _injectionBinder;

        protected override void OnAwake()
        {
            GameplayContext context = new GameplayContext(this);
            base.context = context;
            _injectionBinder = context.injectionBinder;

            _injectionBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);
            _injectionBinder.Bind<HexGrid>().ToValue(hexGrid);
            // Engines are bound before Start, so they are already in the binder when the context
            // starts.
            BindEngines();

            base.context.Start();

            // Bound after Start, once StrangeIoC's Start has mapped the context's own bindings,
            // which the root's injection can then use.
            _injectionBinder.Bind<GameplayRoot>().ToValue(gameplayRoot);
            _injectionBinder.injector.Inject(gameplayRoot);
            // Called by hand, right after injection has filled the root's members.
            gameplayRoot.OnPostConstruct();
        }

        /// <summary>
        /// Tears down the context when the scene root is destroyed; the cast is to the type OnAwake
        /// created.
        /// </summary>
        private void OnDestroy()
        {
            ((GameplayContext)context).OnRemove();
        }

        private void BindEngines()
        {
            // Bound directly, with the same effect as the Bind helper below.
            _injectionBinder.Bind<IBlockInputEngine>().ToValue(blockInputEngine);
            Bind<IUpdateEngine>(updateEngine);
            Bind<IGameplayInputEngine>(gameplayInputEngine);
            Bind<IGameplayCameraEngine>(gameplayCameraEngine);
            Bind<ILevelScrollEngine>(levelScrollEngine);
            Bind<ILevelBackgroundEngine>(levelBackgroundEngine);
            Bind<ICameraShakeEngine>(cameraShakeEngine);
            Bind<ICannonEngine>(cannonEngine);
            Bind<ICompanionEngine>(companionEngine);
            Bind<IBubblesEngine>(bubblesEngine);
            Bind<IGridNodeEngine>(gridNodeEngine);
            Bind<IGridNodeOnScreenSensorEngine>(gridNodeOnScreenSensorEngine);
            Bind<ILevelBottomSensorEngine>(levelBottomSensorEngine);
            Bind<IHingesEngine>(hingesEngine);
            Bind<IIronBubbleEngine>(ironBubbleEngine);
            Bind<IIronMagnetEngine>(ironMagnetEngine);
            Bind<IStickyBubbleEngine>(stickyBubbleEngine);
            Bind<ISpikesEngine>(spikesEngine);
            Bind<IBouncersEngine>(bouncersEngine);
            Bind<ILiftingBalloonEngine>(liftingBalloonEngine);
            Bind<IRopesEngine>(ropesEngine);
            Bind<ITurbineEngine>(turbineEngine);
            Bind<IGameplayStoryElementEngine>(gameplayStoryElementEngine);
            Bind<IPowerUpsEngine>(powerUpsEngine);
            Bind<ICauldronsEngine>(cauldronsEngine);
            Bind<IObjectiveBalloonEngine>(objectiveBalloonEngine);
            Bind<IObjectiveCollectibleEngine>(objectiveCollectibleEngine);
            Bind<IFireObjectiveEngine>(fireObjectiveEngine);
            Bind<IMineCartObjectiveEngine>(mineCartObjectiveEngine);
            Bind<IPigeonHouseEngine>(pigeonHouseEngine);
            Bind<IOverlayEffectsEngine>(overlayEffectsEngine);
            Bind<ITapTargetOverlayEngine>(tapTargetOverlayEngine);
            Bind<IScrollingOverlayEffectsEngine>(scrollingOverlayEffectsEngine);
            Bind<IFireballCannonEngine>(fireballCannonEngine);
            Bind<IFireballProjectileEngine>(fireballProjectileEngine);
            Bind<IBombRushButtonEngine>(bombRushButtonEngine);
        }

        /// <summary>
        /// Takes the engine as object, so the compiler does not check that it implements T; each
        /// pairing in BindEngines is matched by hand.
        /// </summary>
        private void Bind<T>(object engine)
        {
            _injectionBinder.Bind<T>().ToValue(engine);
        }
    }
}
