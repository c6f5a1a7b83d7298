/*
 * Builds a whole level from a LevelConfig in a fixed order, between the begin and end gameplay
 * state change commands. It first stores parameters, feature overrides, start time and height in
 * LevelModel and sizes the scroll, hinge and balloon engines. Then it runs each build command in
 * turn. One LevelElementsReferenceMapping is shared by every builder that takes one, so elements
 * created earlier can be found by config id. Connections and culling run last, once every node
 * exists.
 */
using System;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The queen of all build commands, this one dictates the order and calls all others.
    /// </summary>
    public class BuildLevelCommand : BaseCommand
    {
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands
        {
            private get;
            set;
        }

        [Inject]
        public CommandFactory _commandFactory
        {
            private get;
            set;
        }

        [Inject]
        public LevelModel _levelModel
        {
            private get;
            set;
        }

        [Inject]
        public ILevelScrollEngine _levelScrollEngine
        {
            private get;
            set;
        }

        [Inject]
        public IHingesEngine _hingesEngine
        {
            private get;
            set;
        }

        [Inject]
        public ILiftingBalloonEngine _liftingBalloonEngine
        {
            private get;
            set;
        }

        public void Execute(GameplayStartParameters gameplayParameters, LevelConfig levelConfig)
        {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
            // Version is validated before any model or engine state is touched.
            levelConfig.ValidateVersion();

            _levelModel.gameplayParameters = gameplayParameters;
            // A new override list is built on each level build, replacing any list left from a
            // previous level.
            _levelModel.levelFeatureOverrides =
                new LevelFeatureOverrideList(levelConfig.levelFeatureOverrides);

            _levelModel.timeStarted = DateTime.UtcNow;

            _levelModel.levelHeight = levelConfig.LevelHeight;
            _levelScrollEngine.Setup(levelConfig.LevelHeight, levelConfig.objectiveType);

            // we use the current screen position, if it is larger than the level height
            // so the background knows how high it should go
            float currentLevelHeight = Mathf.Max(levelConfig.LevelHeight, _levelScrollEngine.GetCurrentScreenTopY());
            _hingesEngine.SetLevelHeight(currentLevelHeight);
            _liftingBalloonEngine.SetLevelHeight(currentLevelHeight);
            LevelElementsReferenceMapping referenceMap = new LevelElementsReferenceMapping();

            _commandFactory.Get<BuildGridBubblesCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildIronBubblesCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildIronMagnetsCommand>().Execute(levelConfig);
            _commandFactory.Get<BuildCannonCommand>().Execute(levelConfig);
            _commandFactory.Get<BuildObjectiveCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildStickyBubblesCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildSpikesCommand>().Execute(levelConfig);
            _commandFactory.Get<BuildBouncersCommand>().Execute(levelConfig);
            _commandFactory.Get<BuildLiftingBalloonsCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildRopesCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildGameplayStoryElementsCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildTurbinesForGridNodesCommand>().Execute(levelConfig, referenceMap);
            _commandFactory.Get<BuildLogicCommand>().Execute(levelConfig, referenceMap);

            // this needs to be after all nodes are built, so it finds all the connections
            _gameplayNoAllocCommands.CreateConnectionsCommand.Execute(_levelModel.gridNodeList, 1f);

            // Culling is initialized only after connections exist, and the end state change closes
            // the bracket opened at the start.
            _commandFactory.Get<InitializeCullingCommand>().Execute();

            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
