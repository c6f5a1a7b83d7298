/*
 * Starts play on a built level. It fires the level-start logic triggers, starts music and round
 * tracking, lifts the game-logic pause and loads the cannon after a fixed update. Then it hides
 * the loading screen and runs the timed overview, followed by the objective dialog unless the
 * level skips it. Last, it fires the late-start triggers and installs a ShootingState as the root
 * state.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.gameplay.foundation;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.gameplay
{
    public class StartLevelCommand : BaseAsyncCommand
    {
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public IInjectionBinder _injectionBinder { private get; set; }

        [Inject]
        public StateModel _stateModel { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        public UnityEngine.Coroutine ExecuteAsync(LevelConfig config)
        {
            return StartCoroutine(Run(config));
        }

        private IEnumerator Run(LevelConfig config)
        {
            SBDebug.AddBreadcrumb("Gameplay start");
            // LevelStart triggers fire before the pause is lifted; LateLevelStart fires only after
            // the overview and dialog.
            _gameplayNoAllocCommands.FireLogicTriggerBlocksCommand.Execute(LogicTriggerType.LevelStart);

            _gameplayNoAllocCommands.PlayGameplayBackgroundMusicCommand.Execute();
            _gameplayNoAllocCommands.TrackStartRoundCommand.Execute();
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);
            // the cannon is loaded only after waiting for the next fixed update
            yield return _coroutineRunner.StartCoroutine(LoadCannonProperlyRoutine());

            // Not awaited, so hiding the loading screen runs alongside the overview.
            _commandFactory.Get<HideLoadingScreenCommand>().ExecuteAsync();

            bool skipIntro = false;
            if (!skipIntro)
            {
                var isTierPathValid = _levelModel.gameplayParameters.tierPath.IsValid();
                var trackPerformanceCommand = _commandFactory.Get<TrackPerformanceCommand>()
                    .Start("level_overview", _levelModel.gameplayParameters.tierPath.ToString(),skipTrack: !isTierPathValid);

                yield return _commandFactory.Get<ShowLevelOverviewCommand>().ExecuteAsync();
                trackPerformanceCommand.Stop();

                if (!IsLevelObjectiveDialogBlocked())
                {
                    // Game logic is paused only while the objective dialog is open.
                    _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);

                    var gameplayObjectiveDialogCommand =
                        _commandFactory.Get<ShowModalDialogCommand<GameplayObjectiveDialogRoot>>();

                    yield return gameplayObjectiveDialogCommand
                        .ExecuteAsync(root => root.ShowLevelObjective(config));

                    _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);
                }
            }

            // Companion achievements are unlocked only for levels with a designated companion,
            // using the companion from the start parameters.
            if (config.designatedCompanion != Companion.None)
            {
                _commandFactory.Get<UnlockCompanionAchievementsCommand>()
                    .Execute(_levelModel.gameplayParameters.companionId);
            }

            _gameplayNoAllocCommands.FireLogicTriggerBlocksCommand.Execute(LogicTriggerType.LateLevelStart);
            // The root state is replaced and started last, once every setup step above has run.
            _stateModel.rootState = new ShootingState();
            _stateModel.rootState.Start(_injectionBinder.injector);
        }

        private bool IsLevelObjectiveDialogBlocked()
        {
            // Reads the feature overrides that BuildLevelCommand stored on LevelModel;
            // SkipObjectiveDialog suppresses the dialog.
            return _levelModel.levelFeatureOverrides.IsSet(LevelFeatureOverride.SkipObjectiveDialog);
        }

        private IEnumerator LoadCannonProperlyRoutine()
        {
            // Waits for the next fixed update before loading the cannon; the caller awaits this,
            // so the loading screen starts hiding only afterwards.
            yield return new WaitForFixedUpdate();
            _gameplayNoAllocCommands.LoadCannonCommand.Execute();
        }
    }
}
