/*
 * Every property below reads through Get. Get looks the command type up in a dictionary and, only
 * when it is missing, asks the injected CommandFactory for one and stores it; later reads return
 * that same object. GameplayContext binds this class as a singleton, so everyone in the context
 * shares these instances, and any fields a command keeps survive from one run to the next. The
 * factory must be injected before the first read, because Get calls it on every miss.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One instance of each command that runs many times a level, so running it allocates no new
    /// command. Each is built through the CommandFactory the first time it is asked for.
    /// </summary>
    public class GameplayNoAllocCommands
    {
        /// <summary>
        /// Holds one entry per command type and is filled only by Get; values are kept as object
        /// and cast back on return.
        /// </summary>
        private readonly Dictionary<Type, object> _commands = new Dictionary<Type, object>();

        /// <summary>
        /// Filled by the injection binder; the getter is private, so only Get reads the factory.
        /// </summary>
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        /// <summary>
        /// Like each property here, it creates its command on the first read and returns the cached
        /// one afterwards.
        /// </summary>
        public ActivatePowerUpsCommand ActivatePowerUpsCommand
        {
            get { return Get<ActivatePowerUpsCommand>(); }
        }

        public AddPauseStateCommand AddPauseStateCommand
        {
            get { return Get<AddPauseStateCommand>(); }
        }

        public BeginGameplayStateChangeCommand BeginGameplayStateChangeCommand
        {
            get { return Get<BeginGameplayStateChangeCommand>(); }
        }

        public BuildHingeForBubbleCommand BuildHingeForBubbleCommand
        {
            get { return Get<BuildHingeForBubbleCommand>(); }
        }

        public CalculateGatheredResourcesCommand CalculateGatheredResourcesCommand
        {
            get { return Get<CalculateGatheredResourcesCommand>(); }
        }

        public CollectObjectiveCollectiblesCommand CollectObjectiveCollectiblesCommand
        {
            get { return Get<CollectObjectiveCollectiblesCommand>(); }
        }

        public CreateConnectionsCommand CreateConnectionsCommand
        {
            get { return Get<CreateConnectionsCommand>(); }
        }

        public DestroyConnectedLiftingBalloonsCommand DestroyConnectedLiftingBalloonsCommand
        {
            get { return Get<DestroyConnectedLiftingBalloonsCommand>(); }
        }

        public DestroyHingesCommand DestroyHingesCommand
        {
            get { return Get<DestroyHingesCommand>(); }
        }

        public DestroyLiftingBalloonCommand DestroyLiftingBalloonCommand
        {
            get { return Get<DestroyLiftingBalloonCommand>(); }
        }

        public DestroyRopeCommand DestroyRopeCommand
        {
            get { return Get<DestroyRopeCommand>(); }
        }

        public DestroyTurbinesCommand DestroyTurbinesCommand
        {
            get { return Get<DestroyTurbinesCommand>(); }
        }

        public DropGridNodesCommand DropGridNodesCommand
        {
            get { return Get<DropGridNodesCommand>(); }
        }

        public DropUnhingedGridNodesCommand DropUnhingedGridNodesCommand
        {
            get { return Get<DropUnhingedGridNodesCommand>(); }
        }

        public EndGameplayStateChangeCommand EndGameplayStateChangeCommand
        {
            get { return Get<EndGameplayStateChangeCommand>(); }
        }

        public EnqueueExtraShotsCommand EnqueueExtraShotsCommand
        {
            get { return Get<EnqueueExtraShotsCommand>(); }
        }

        public EvaluateRoomCompletionCommand EvaluateRoomCompletionCommand
        {
            get { return Get<EvaluateRoomCompletionCommand>(); }
        }

        public ExplodeAllBubblesBelowHeightCommand ExplodeAllBubblesBelowHeightCommand
        {
            get { return Get<ExplodeAllBubblesBelowHeightCommand>(); }
        }

        public ExplodeGridNodesCommand ExplodeGridNodesCommand
        {
            get { return Get<ExplodeGridNodesCommand>(); }
        }

        public FadeGameplayBackgroundMusicCommand FadeGameplayBackgroundMusicCommand
        {
            get { return Get<FadeGameplayBackgroundMusicCommand>(); }
        }

        public FireLogicTriggerBlocksCommand FireLogicTriggerBlocksCommand
        {
            get { return Get<FireLogicTriggerBlocksCommand>(); }
        }

        public GridNodeEnteredScreenCommand GridNodeEnteredScreenCommand
        {
            get { return Get<GridNodeEnteredScreenCommand>(); }
        }

        public GridNodeLeftScreenCommand GridNodeLeftScreenCommand
        {
            get { return Get<GridNodeLeftScreenCommand>(); }
        }

        public IncrementScoreComboCommand IncrementScoreComboCommand
        {
            get { return Get<IncrementScoreComboCommand>(); }
        }

        public LightUpFlammableCommand LightUpFlammableCommand
        {
            get { return Get<LightUpFlammableCommand>(); }
        }

        public LoadCannonCommand LoadCannonCommand
        {
            get { return Get<LoadCannonCommand>(); }
        }

        public PlayDelayedExplosionAndSpawnShardsCommand PlayDelayedExplosionAndSpawnShardsCommand
        {
            get { return Get<PlayDelayedExplosionAndSpawnShardsCommand>(); }
        }

        public PlayGameplayBackgroundMusicCommand PlayGameplayBackgroundMusicCommand
        {
            get { return Get<PlayGameplayBackgroundMusicCommand>(); }
        }

        /// <summary>
        /// The property name lacks the Command suffix of its type; callers use it as named.
        /// </summary>
        public PlayGridNodesExplosionSoundCommand PlayGridNodesExplosionSound
        {
            get { return Get<PlayGridNodesExplosionSoundCommand>(); }
        }

        public PlayIronBubbleExplosionCommand PlayIronBubbleExplosionCommand
        {
            get { return Get<PlayIronBubbleExplosionCommand>(); }
        }

        public PlaySoundCommand PlaySoundCommand
        {
            get { return Get<PlaySoundCommand>(); }
        }

        public PulseWaveFromReactiveBouncerCommand PulseWaveFromReactiveBouncerCommand
        {
            get { return Get<PulseWaveFromReactiveBouncerCommand>(); }
        }

        public RemoveGridNodesCommand RemoveGridNodesCommand
        {
            get { return Get<RemoveGridNodesCommand>(); }
        }

        public RemoveIntersectingSingleGridNodesCommand RemoveIntersectingSingleGridNodesCommand
        {
            get { return Get<RemoveIntersectingSingleGridNodesCommand>(); }
        }

        /// <summary>
        /// AddPauseStateCommand and RemovePauseStateCommand are separate types, so each keeps its
        /// own cached instance.
        /// </summary>
        public RemovePauseStateCommand RemovePauseStateCommand
        {
            get { return Get<RemovePauseStateCommand>(); }
        }

        public SetBubbleOnFireCommand SetBubbleOnFireCommand
        {
            get { return Get<SetBubbleOnFireCommand>(); }
        }

        public SetScrollBlockingLitFireCommand SetScrollBlockingLitFireCommand
        {
            get { return Get<SetScrollBlockingLitFireCommand>(); }
        }

        /// <summary>
        /// The cache key is the nested ShootingStateCommands type, distinct from any other type
        /// with the same short name.
        /// </summary>
        public ShootingStateCommands.ShotBubbleFinishedCommand ShotBubbleFinishedCommand
        {
            get { return Get<ShootingStateCommands.ShotBubbleFinishedCommand>(); }
        }

        public SnapStickyBubbleCommand SnapStickyBubbleCommand
        {
            get { return Get<SnapStickyBubbleCommand>(); }
        }

        /// <summary>
        /// PlaySoundCommand and StopSoundCommand are cached under different keys and never share an
        /// instance.
        /// </summary>
        public StopSoundCommand StopSoundCommand
        {
            get { return Get<StopSoundCommand>(); }
        }

        public SwapCannonBubblesCommand SwapCannonBubblesCommand
        {
            get { return Get<SwapCannonBubblesCommand>(); }
        }

        public ToggleIronMagnetsCommand ToggleIronMagnetsCommand
        {
            get { return Get<ToggleIronMagnetsCommand>(); }
        }

        public TrackEndRoundCommand TrackEndRoundCommand
        {
            get { return Get<TrackEndRoundCommand>(); }
        }

        public TrackStartRoundCommand TrackStartRoundCommand
        {
            get { return Get<TrackStartRoundCommand>(); }
        }

        public TrackUseBoostCommand TrackUseBoostCommand
        {
            get { return Get<TrackUseBoostCommand>(); }
        }

        public UnclogTurbineCommand UnclogTurbineCommand
        {
            get { return Get<UnclogTurbineCommand>(); }
        }

        /// <summary>
        /// The property name is singular while the type is plural; both name the same cached
        /// command.
        /// </summary>
        public UnlockFireballAchievementsCommand UnlockFireballAchievementCommand
        {
            get { return Get<UnlockFireballAchievementsCommand>(); }
        }

        public UpdateGatheredResourcesCommand UpdateGatheredResourcesCommand
        {
            get { return Get<UpdateGatheredResourcesCommand>(); }
        }

        public UpdateObjectiveCommand UpdateObjectiveCommand
        {
            get { return Get<UpdateObjectiveCommand>(); }
        }

        public UpdateObjectiveUICommand UpdateObjectiveUICommand
        {
            get { return Get<UpdateObjectiveUICommand>(); }
        }

        public UpdatePigeonHousePenaltyCommand UpdatePigeonHousePenaltyCommand
        {
            get { return Get<UpdatePigeonHousePenaltyCommand>(); }
        }

        public UpdateScoreCommand UpdateScoreCommand
        {
            get { return Get<UpdateScoreCommand>(); }
        }

        /// <summary>
        /// The first read of LoadCannonCommand misses, builds one through the factory and stores it
        /// under typeof(LoadCannonCommand). A second read hits and returns that same instance
        /// without calling the factory.
        /// </summary>
        private T Get<T>()
        {
            object command;
            if (!_commands.TryGetValue(typeof(T), out command))
            {
                // Reached once per type, because the next line stores the result for later reads.
                command = _commandFactory.Get<T>();
                _commands[typeof(T)] = command;
            }
            // The cast matches because the only writer stores the factory's Get<T> result under
            // typeof(T).
            return (T)command;
        }
    }
}
