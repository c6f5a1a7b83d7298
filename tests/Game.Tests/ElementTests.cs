using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using Host;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Level elements, boosts, out of shots and in-game tutorials (J25-J27, J29). The rules run on the
    /// Gameplay context that the launcher and the Gameplay scene build in this process.
    /// </summary>
    public class ElementTests
    {
        private static readonly IInjectionBinder Binder = Start();

        private static IInjectionBinder Start()
        {
            HostRun.LaunchInProcess("elements");
            SceneTable.Build("Gameplay");
            return UnityEngine.Object.FindObjectOfType<GameplayContextBootstrap>().context.injectionBinder;
        }

        private static T Get<T>()
        {
            return Binder.GetInstance<CommandFactory>().Get<T>();
        }

        private static CannonRule BuildLogic(LevelConfig level)
        {
            Binder.GetInstance<BubbleColorModel>().groupToColorMap[ColorGroup.Group1] = BubbleColor.Red;
            var rule = new CannonRule(new CannonSpawningRuleConfig { spawningProbabilities = new[] { 1f, 0, 0, 0, 0 } }, Binder.GetInstance<BubbleColorModel>().groupToColorMap);
            Binder.GetInstance<CannonModel>().StackCannonRule(rule);
            Get<BuildLogicCommand>().Execute(level, new LevelElementsReferenceMapping());
            return rule;
        }

        private static LevelConfig Level(params (int from, int to)[] lines)
        {
            var level = new LevelConfig();
            level.logic.logicLines = lines.Select(l => new LogicLine { fromId = l.from, toId = l.to }).ToList();
            level.logic.cannonRuleOverwriteSwitches.Add(new CannonRuleOverwriteSwitchConfig
            {
                id = 9, cannonSpawningRule = new CannonSpawningRuleConfig { spawningProbabilities = new[] { 1f, 0, 0, 0, 0 } }
            });
            return level;
        }

        [Theory]
        [InlineData(true, new[] { LogicTriggerType.LevelStart }, false)]
        [InlineData(true, new[] { LogicTriggerType.LevelStart, LogicTriggerType.ShotFinished }, true)]
        [InlineData(false, new[] { LogicTriggerType.ShotFinished }, true)]
        [InlineData(false, new[] { LogicTriggerType.LateLevelStart }, false)]
        public void ALogicNodeSwitchesTheCannonRuleWhenAllOrAnyOfItsTriggersFired(bool requiresAll, LogicTriggerType[] fired, bool switched)
        {
            var level = Level((1, 3), (2, 3), (3, 9));
            level.logic.logicTriggers.Add(new LogicTriggerConfig { id = 1, triggerType = LogicTriggerType.LevelStart });
            level.logic.logicTriggers.Add(new LogicTriggerConfig { id = 2, triggerType = LogicTriggerType.ShotFinished });
            level.logic.logicNodes.Add(new LogicNodeConfig { id = 3, requiresAllInputs = requiresAll });
            Binder.GetInstance<LogicModel>().triggers.Clear();
            var levelRule = BuildLogic(level);

            foreach (var trigger in fired)
            {
                Binder.GetInstance<GameplayNoAllocCommands>().FireLogicTriggerBlocksCommand.Execute(trigger);
            }

            Assert.Equal(switched, Binder.GetInstance<CannonModel>().CurrentCannonRule != levelRule);
        }

        [Fact]
        public void AGridGroupTurnsOnOnceItsLastNodeLeavesAndAHingeAttractorAimsAtWhatIsLeft()
        {
            var bubbles = new Dictionary<int, BubbleData> { { 0, new BubbleData() }, { 1, new BubbleData() } };
            var group = new GridGroupBlock();
            var level = Level((5, 9), (6, 7));
            var lines = new LogicLineDeserializer(level);
            group.Setup(new GridGroupConfig { id = 5, bubbleRefs = { 0, 1 } }, lines, bubbles, new Dictionary<int, ObjectiveCollectibleData>());
            var attractor = new HingeAttractorSwitchBlock();
            attractor.Setup(new HingeAttractorSwitchConfig { id = 7, gridGroupIds = { 5 } }, lines, new Dictionary<int, GridGroupBlock> { { 5, group } });
            bool isGroupOn = false;
            lines.GetOutput(5).AddListener(on => isGroupOn = on);

            Assert.Empty(attractor.GetAttractingGridNodes());
            lines.GetOutput(6).Dispatch(true);
            group.GridNodeWasDisconnected(bubbles[0].GridNodeData);

            Assert.False(isGroupOn);
            Assert.Equal(new[] { bubbles[1].GridNodeData }, attractor.GetAttractingGridNodes());
            group.GridNodeWasDisconnected(bubbles[1].GridNodeData);
            Assert.True(isGroupOn);
        }

        /// <summary>Bubble 0 carries a bomb; bubble 1 is its neighbour, bubble 2 is apart.</summary>
        [Theory]
        [InlineData(false, false, 1)]
        [InlineData(false, true, 2)]
        [InlineData(true, true, 2)]
        public void ABombRushBombGoesNextToAPowerUpElseOnAnyFreeBubbleOnScreen(bool first, bool neighbourTaken, int expected)
        {
            var bubbles = Enumerable.Range(0, 3).Select(_ => new BubbleData { state = BubbleState.Grid }).ToList();
            bubbles.ForEach(b => b.GridNodeData.isOnScreen = true);
            bubbles[0].powerUp = new PowerUpData { type = PowerUpType.Bomb };
            bubbles[0].GridNodeData.adjacentNodes.Add(bubbles[1].GridNodeData);
            bubbles[1].GridNodeData.adjacentNodes.Add(bubbles[0].GridNodeData);
            if (neighbourTaken)
            {
                bubbles[1].pigeonHouse = new PigeonHouseData();
            }
            var state = Binder.GetInstance<GameplayStateModel>();
            state.onScreenBubbles.Clear();
            state.onScreenBubbles.AddRange(bubbles);
            if (first)
            {
                bubbles[1].state = BubbleState.Falling;
            }

            SpawnPowerUpCommand command = first ? Get<SpawnBombCommand>() : Get<SpawnBombNearPowerUpCommand>();
            Assert.True(command.Execute(false));

            Assert.Equal(new[] { expected }, Enumerable.Range(1, 2).Where(i => bubbles[i].powerUp != null));
            Assert.Equal(PowerUpType.Bomb, bubbles[expected].powerUp.type);
        }

        [Fact]
        public void ExtraShotPackagesDrawTheirWeightedColoursFromTheBubblesOnScreenAndTheRandomOneCostsMore()
        {
            var state = Binder.GetInstance<GameplayStateModel>();
            state.completelyOnScreenColors.Clear();
            state.completelyOnScreenColors.Add(BubbleColor.Green);
            state.completelyOnScreenBubbles.Clear();
            state.completelyOnScreenBubbles.Add(new BubbleData { color = BubbleColor.Green });

            var packages = Get<PrepareExtraShotsPanelConfigCommand>().Execute().packages;

            Assert.Equal(new[] { "1", "2", "3", "random" }, packages.Select(p => p.packageName));
            Assert.All(packages, p => Assert.Equal(new[] { BubbleColor.Green }, p.colors.Distinct()));
            Assert.True(packages[3].price > packages[0].price);
        }
    }
}
