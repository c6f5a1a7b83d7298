/*
 * Prepares a level once its config is loaded. It loads the background, gameplay UI, scroll-skip
 * dialog and flying-icon overlay scenes, plus the pigeon house character when needed. It then
 * assigns colors, builds the level and sets up the companion, score and UI counters. Game logic is
 * paused after the background loads and is not unpaused here; StartLevelCommand removes that pause
 * later.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class SetupLevelCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject]
        public AuxEnginesHolder _auxScenesHolder { private get; set; }

        public UnityEngine.Coroutine ExecuteAsync(GameplayStartParameters gameplayParameters, LevelConfig config)
        {
            return StartCoroutine(Run(gameplayParameters, config));
        }

        private IEnumerator Run(GameplayStartParameters gameplayParameters, LevelConfig config)
        {
            yield return _commandFactory.Get<LoadLevelBackgroundCommand>().ExecuteAsync(gameplayParameters.backgroundId);

            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);

            yield return _commandFactory.Get<LoadGameplayUICommand>().ExecuteAsync();
            yield return _commandFactory.Get<LoadSceneAdditiveCommand<GameplayScrollSkipDialogRoot>>().ExecuteAsync();

            var loadFlyingIconCommand = _commandFactory.Get<LoadSceneAdditiveCommand<FlyingIconOverlayRoot>>();
            yield return loadFlyingIconCommand.ExecuteAsync();
            // The overlay's loaded scene root is stored in the injected AuxEnginesHolder as the
            // flying-icon overlay engine.
            _auxScenesHolder.flyingIconOverlayEngine = loadFlyingIconCommand.LoadedSceneRoot;

            // Only levels with at least one pigeon house load the character.
            if (config.pigeonHouses.Count > 0)
            {
                yield return _commandFactory.Get<SetupPigeonHouseCharacterCommand>().ExecuteAsync();
            }

            // Colors are assigned before the level is built, and the objective and resource UI are
            // updated only after build, companion and score setup.
            _commandFactory.Get<AssignColorsToGroupsCommand>().Execute(gameplayParameters.resourceRewards);
            _commandFactory.Get<BuildLevelCommand>().Execute(gameplayParameters, config);

            yield return _commandFactory.Get<SetupCompanionCommand>().ExecuteAsync(config, gameplayParameters.companionId);
            _commandFactory.Get<SetupScoreCommand>().Execute();
            _gameplayNoAllocCommands.UpdateObjectiveUICommand.Execute();
            _gameplayNoAllocCommands.UpdateGatheredResourcesCommand.Execute();
        }
    }
}
