/*
 * Tests of level elements and gameplay rules, in two styles. Play opens a named harbour level
 * through the debug level list of a fresh HostRun and replays a script, and the printed output is
 * then checked. The other tests take models and commands from the static Binder of the Gameplay
 * context built once in Start, prepare state, run one command, and inspect the models. Because
 * those models are shared by every test in the class, each test clears the lists it fills, and the
 * grid tests undo their bubbles in finally blocks through Remove.
 */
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
    /// Level elements, boosts, out of shots and in-game tutorials. The rules run on the
    /// Gameplay context that the launcher and the Gameplay scene build in this process.
    /// </summary>
    public class ElementTests
    {
        /// <summary>
        /// The static initializer runs Start before the first test touches Binder, so the
        /// in-process launch and the Gameplay scene are built once per class.
        /// </summary>
        private static readonly IInjectionBinder Binder = Start();

        private static IInjectionBinder Start()
        {
            // The Gameplay scene has to be built before FindObjectOfType can find its bootstrap
            // and hand over the context's injection binder.
            HostRun.LaunchInProcess("elements");
            SceneTable.Build("Gameplay");
            return UnityEngine.Object.FindObjectOfType<GameplayContextBootstrap>().context.injectionBinder;
        }

        private static T Get<T>()
        {
            // Commands come from the context's CommandFactory, so their dependencies are the same
            // shared models that the tests read.
            return Binder.GetInstance<CommandFactory>().Get<T>();
        }

        /// <summary>
        /// Maps Group1 to red and stacks a rule that always spawns the first group, then builds the
        /// level's logic. The rule is returned so a test can see whether the cannon moved away from
        /// it.
        /// </summary>
        private static CannonRule BuildLogic(LevelConfig level)
        {
            Binder.GetInstance<BubbleColorModel>().groupToColorMap[ColorGroup.Group1] = BubbleColor.Red;
            // All spawning weight is on the first entry of the five probabilities.
            var rule = new CannonRule(new CannonSpawningRuleConfig { spawningProbabilities = new[] { 1f, 0, 0, 0, 0 } }, Binder.GetInstance<BubbleColorModel>().groupToColorMap);
            Binder.GetInstance<CannonModel>().StackCannonRule(rule);
            Get<BuildLogicCommand>().Execute(level, new LevelElementsReferenceMapping());
            return rule;
        }

        /// <summary>
        /// Turns (from, to) pairs into logic lines. Every level also gets a cannon rule overwrite
        /// switch with id 9, so a line ending at 9 drives it.
        /// </summary>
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

        /// <summary>The host's lines that start a level from the debug level picker, after the given lines in the debug options.</summary>
        private static string Play(string level, string[] options, params string[] lines)
        {
            // Level names are taken from the content listing in file order; a level's position
            // there picks the list item, the first with no suffix and the later ones as "#index".
            var listing = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "ContentListing.json"));
            var levels = System.Text.RegularExpressions.Regex.Matches(listing, "\"(harbour_\\d+)\"").Select(m => m.Groups[1].Value).ToList();
            int index = levels.IndexOf(level);
            // Debug option lines, such as typing coins, run after the debug options are opened and
            // before the level list is.
            var start = new[] { "tap CharacterSpeechFullScreenRoot/continueButton", "tap City/cityRoot/debugOptionsButton" }.Concat(options)
                .Concat(new[] { "tap DebugOptionsRoot/showListOfLevelsButton", "tap GenericListRoot/content/itemButtonPrefab(Clone)" + (index > 0 ? "#" + index : ""),
                    "tap GameplayObjectiveDialogRoot/okButton", "wait 3" });
            // Each call starts a new HostRun and always ends the script with quit.
            return new HostRun().Run(start.Concat(lines).Concat(new[] { "quit" }).ToArray());
        }

        /// <summary>
        /// Touches near the bottom of the screen and releases up and to the left, then waits for
        /// the shot to settle.
        /// </summary>
        private static readonly string[] Shoot = { "touch 540 1400", "release 300 1000", "wait 4" };

        [Fact]
        public void AStoryElementIsBuiltAndALogicSwitchTurnsItOnAfterTheFirstShot()
        {
            // The boat is placed before the shot and switched on only after the release.
            string output = Play("harbour_204", new string[0], Shoot);
            HostRun.InOrder(output, "Story element Boat placed at (3.0, 5.0, 0.0)", "> release 300 1000", "Story element Boat on");
            Assert.DoesNotContain("[Exception]", output);
        }

        /// <summary>Without the spikes in its way, the straight shot would reach the grid and win the level.</summary>
        [Fact]
        public void AShotTheStringBouncerSendsDownLeavesByTheLevelBottomAndTheNextBurstsOnTheSpikes()
        {
            // The first tap-and-release at (281, 442) and the second at the screen centre are the
            // two shots; the checks follow the second one.
            string output = Play("harbour_201", new string[0], "tap GameplayTutorialPopupRoot/closeButton", "touch 281 442", "release 281 442",
                "wait 4", "touch 540 960", "release 540 960", "wait 4", "show");
            HostRun.InOrder(output, "> release 540 960", "objectiveProgressLabel = 0/1", "shotsLeftText = 18");
            Assert.DoesNotContain("GameplayResultsRoot", output);
        }

        [Fact]
        public void AShotPopsTheLiftingBalloonInItsWay()
        {
            // One shot takes the shot counter from 20 to 19 and pops the balloon.
            string output = Play("harbour_202", new string[0], "tap GameplayTutorialPopupRoot/closeButton", "show", "touch 300 624", "release 300 624",
                "wait 4", "show");
            HostRun.InOrder(output, "shotsLeftText = 20", "> release 300 624", "Lifting balloon popped", "shotsLeftText = 19");
            Assert.DoesNotContain("[Exception]", output);
        }

        /// <summary>The red match clears the bubble clogging the turbine; its flame then breaks the golden-hinged green bubble.</summary>
        [Fact]
        public void AnUncloggedTurbineFiresAndItsFlameBreaksTheGoldenHinge()
        {
            // A single centre shot takes the objective from 0/1 to 1/1.
            string output = Play("harbour_210", new string[0], "show", "touch 540 960", "release 540 960", "wait 4", "show");
            HostRun.InOrder(output, "objectiveProgressLabel = 0/1", "> release 540 960", "objectiveProgressLabel = 1/1");
        }

        /// <summary>The red match leaves both golden-hinged bubbles without neighbours: the free one's hinge breaks, the roped one's holds.</summary>
        [Fact]
        public void ARopeKeepsItsBubbleOnTheGridWhenItsNeighboursExplode()
        {
            // Only one of the two hinge objectives is reached, because the roped bubble stays on
            // the grid.
            string output = Play("harbour_211", new string[0], "show", "touch 540 960", "release 540 960", "wait 4", "show");
            HostRun.InOrder(output, "objectiveProgressLabel = 0/2", "> release 540 960", "objectiveProgressLabel = 1/2");
        }

        /// <summary>Past the two iron bubbles, the straight shot would match the golden-hinged reds above them and win.</summary>
        [Fact]
        public void AShotSnapsToTheIronBubblesInItsWay()
        {
            // After the shot, 2 shots are left and no results screen has appeared.
            string output = Play("harbour_212", new string[0], "touch 540 960", "release 540 960", "wait 4", "show");
            HostRun.InOrder(output, "> release 540 960", "objectiveProgressLabel = 0/1", "shotsLeftText = 2");
            Assert.DoesNotContain("GameplayResultsRoot", output);
        }

        [Fact]
        public void ThePigeonThrowsAHingeOnTheThirdShotThatMissesItsHouse()
        {
            // Two centre shots miss the house, and the third, aimed shot triggers the throw.
            string output = Play("harbour_108", new string[0], "touch 540 960", "release 540 960", "wait 4", "touch 540 960", "release 540 960",
                "wait 4", "show", "touch 540 1400", "release 300 1000", "wait 4", "show");
            HostRun.InOrder(output, "shotsLeftText = 3", "> release 300 1000", "Pigeon throws a hinge", "objectiveProgressLabel = 0/1");
            // The throw message must not appear before the third shot is released.
            Assert.DoesNotContain("Pigeon throws", output.Substring(0, output.IndexOf("> release 300 1000")));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void WithNoBombRushLeftTheShopSellsOneThatIsThenFiredAndDeducted()
        {
            // Each use selects the bomb rush boost and presses its input button. After the stock
            // runs out, the boost button opens the shop, where one is bought with the 1000 coins
            // typed in before the level and then fired.
            var use = new[] { "tap GameplayUIRoot/bombRushBoostButton", "tap Gameplay/bombRushButtonEngine/inputButton" };
            string output = Play("harbour_209", new[] { "type DebugOptionsRoot/coinsField 1000" }, new[]
            {
                "tap GameplayTutorialPopupRoot/closeButton", "tap HighlightAreaRoot/continueButton", "tap Gameplay/bombRushButtonEngine/inputButton",
            }.Concat(use).Concat(use).Concat(new[] { "tap GameplayUIRoot/bombRushBoostButton", "tap BoostShopDialogRoot/shopItemPrefab(Clone)/button",
                "tap Gameplay/bombRushButtonEngine/inputButton" }).ToArray());
            // The second "boosts_left=0" shows that the bought boost was used up as well.
            HostRun.InOrder(output, "boost_type=BombRush, boosts_left=0", "Scene loaded: BoostShopDialogRoot", "> tap BoostShopDialogRoot",
                "Bomb spawned on a", "boost_type=BombRush, boosts_left=0");
        }

        [Fact]
        public void TheFireballBurnsThroughTheGridAndWinsTheLevel()
        {
            // The fireball is aimed and released at the same point, (540, 1400).
            string output = Play("harbour_208", new string[0], "tap GameplayTutorialPopupRoot/closeButton", "tap GameplayUIRoot/fireballBoostButton",
                "touch 540 1400", "release 540 1400", "wait 5", "show");
            HostRun.InOrder(output, "> release 540 1400", "boost_type=Fireball", "objectiveProgressLabel = 1/1");
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void OutOfShotsOffersThePackagesAndBuyingOneContinuesTheLevel()
        {
            // 1000 coins are set before the level. The first shot runs out of shots, the first
            // package is bought, and one more shot follows.
            string output = Play("harbour_206", new[] { "type DebugOptionsRoot/coinsField 1000" }, Shoot.Concat(new[]
            {
                "show", "tap GameplayExtraShotsDialogRoot/extraShotsPanel/packageButtons0/button", "wait 2", "show",
            }).Concat(Shoot).Concat(new[] { "show" }).ToArray());
            // The coins label is expected with a group separator, "1,000". Shots read 4 after the
            // purchase and 3 after the next shot.
            HostRun.InOrder(output, "Scene loaded: GameplayOutOfShotsRoot", "packageButtons3/coinsElement/amountLabel = 125", "buyCoinsButton/coinsLabel = 1,000",
                "step=Bought", "shotsLeftText = 4", "> release 300 1000", "shotsLeftText = 3");
        }

        [Fact]
        public void TheHingePopupShowsAtTheStartOfItsLevel()
        {
            // The hinge popup is logged, animated and shown with a close button before any input.
            string output = Play("harbour_202", new string[0], "show");
            HostRun.InOrder(output, "[Breadcrumb] Tutorial: PopupHinge", "Scene loaded: HingeGameplayTutorialPopupAnimation",
                "button: GameplayTutorialPopupRoot/closeButton", "GameplayTutorialPopupRoot/label = ");
        }

        [Fact]
        public void TheAimHereOverlayClosesAndTheNextShotBringsTheBubbleSwapTutorial()
        {
            // The overlay is closed before the shot; the bubble swap tutorial has to come after
            // the shot is released.
            string output = Play("harbour_205", new string[0], new[] { "show", "tap GameplayTutorialAimHereRoot/closeButton" }.Concat(Shoot).Concat(new[] { "show" }).ToArray());
            HostRun.InOrder(output, "button: GameplayTutorialAimHereRoot/closeButton", "> tap GameplayTutorialAimHereRoot/closeButton", "> release 300 1000",
                "Tutorial: OverlayBubbleSwap", "shotsLeftText = 19");
            // The overlay's close button must not be shown again after the shot.
            Assert.DoesNotContain("GameplayTutorialAimHereRoot/closeButton", output.Substring(output.IndexOf("> release 300 1000")));
        }

        /// <summary>The tap lands on the golden hinge's target, the highest of the three.</summary>
        [Fact]
        public void AfterTheMagnetPopupTheBoostMarksTheHingesAndPullsTheTappedOne()
        {
            // The boost is tapped before the touch, so the touch at (540, 1018) picks the hinge
            // target at y 10.6, and 2 boosts are left afterwards.
            string output = Play("harbour_207", new string[0], "tap GameplayTutorialPopupRoot/closeButton", "tap GameplayUIRoot/removeHingeBoostButton",
                "touch 540 1018", "release 540 1018", "wait 3", "show");
            HostRun.InOrder(output, "Tutorial: PopupRemoveHingeBoost", "> tap GameplayUIRoot/removeHingeBoostButton", "Tap target at (0.0, 10.6, 0.0)",
                "> release 540 1018", "boost_type=RemoveHinge, boosts_left=2", "objectiveProgressLabel = 1/1");
        }

        /// <summary>
        /// Triggers 1 (LevelStart) and 2 (ShotFinished) feed node 3, which feeds switch 9. With all
        /// inputs required, both triggers must fire; with any input, ShotFinished alone is enough.
        /// LateLevelStart is wired to nothing.
        /// </summary>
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
            // Triggers left in the shared LogicModel by earlier tests would otherwise fire too.
            Binder.GetInstance<LogicModel>().triggers.Clear();
            var levelRule = BuildLogic(level);

            foreach (var trigger in fired)
            {
                Binder.GetInstance<GameplayNoAllocCommands>().FireLogicTriggerBlocksCommand.Execute(trigger);
            }

            // "Switched" means the current cannon rule is no longer the one BuildLogic stacked.
            Assert.Equal(switched, Binder.GetInstance<CannonModel>().CurrentCannonRule != levelRule);
        }

        /// <summary>
        /// Group 5 holds bubbles 0 and 1, and the attractor with id 7 follows group 5.
        /// </summary>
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
            // The listener records each value the group dispatches on its output line.
            lines.GetOutput(5).AddListener(on => isGroupOn = on);

            Assert.Empty(attractor.GetAttractingGridNodes());
            lines.GetOutput(6).Dispatch(true);
            // With one of its two nodes gone, the group stays off and the attractor aims at the
            // node that is left.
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
            // The bomb sits on bubble 0, and only bubbles 0 and 1 are linked. A pigeon house makes
            // bubble 1 unusable, so the bomb falls back to bubble 2. With the falling, housed
            // neighbour, SpawnBombCommand also picks bubble 2.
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
            // The shared on-screen list is replaced by these three bubbles.
            state.onScreenBubbles.Clear();
            state.onScreenBubbles.AddRange(bubbles);
            if (first)
            {
                bubbles[1].state = BubbleState.Falling;
            }

            SpawnPowerUpCommand command = first ? Get<SpawnBombCommand>() : Get<SpawnBombNearPowerUpCommand>();
            // Execute(false) has to report that a bomb was placed.
            Assert.True(command.Execute(false));

            // Exactly one of bubbles 1 and 2 receives the bomb.
            Assert.Equal(new[] { expected }, Enumerable.Range(1, 2).Where(i => bubbles[i].powerUp != null));
            Assert.Equal(PowerUpType.Bomb, bubbles[expected].powerUp.type);
        }

        /// <summary>Grid bubbles at the given cells, linked to their neighbours and listed in the level model.</summary>
        private static BubbleData[] GridBubbles(params int[] cellsX)
        {
            // Makes red grid bubbles in row 0 at the given columns and links neighbours from the
            // level's node list, which is cleared first; cells 0, 1, 5 and 6 form two separate
            // pairs.
            var bubbles = cellsX.Select(_ => new BubbleData { color = BubbleColor.Red, state = BubbleState.Grid }).ToArray();
            var nodes = Binder.GetInstance<LevelModel>().gridNodeList;
            nodes.Clear();
            for (int i = 0; i < bubbles.Length; i++)
            {
                Binder.GetInstance<IBubblesEngine>().CreateBubble(new BubblesEngine.GridBubbleVO { bubble = bubbles[i], gridX = cellsX[i], gridY = 0 });
                nodes.Add(bubbles[i].GridNodeData);
            }
            // The connections command gets a copy of the node list.
            Binder.GetInstance<GameplayNoAllocCommands>().CreateConnectionsCommand.Execute(nodes.ToList());
            return bubbles;
        }

        /// <summary>
        /// Clears the shared node and hinge lists and destroys each bubble object the engine
        /// created, skipping bubbles that have none.
        /// </summary>
        private static void Remove(BubbleData[] bubbles)
        {
            Binder.GetInstance<LevelModel>().gridNodeList.Clear();
            Binder.GetInstance<LevelModel>().hingeDataList.Clear();
            foreach (var bubble in bubbles.Where(b => b.Behaviour != null))
            {
                UnityEngine.Object.DestroyImmediate(bubble.Behaviour.gameObject);
            }
        }

        /// <summary>
        /// Cells 0, 1, 5 and 6 form two pairs, and a hinge holds each pair. Removing bubble 0's
        /// hinge drops bubbles 0 and 1 only, and bubble 1 starts falling.
        /// </summary>
        [Fact]
        public void ARemovedHingeDropsTheBubblesItAloneHeldUp()
        {
            var bubbles = GridBubbles(0, 1, 5, 6);
            try
            {
                Get<BuildHingeForBubbleCommand>().Execute(HingeType.Normal, bubbles[0]);
                Get<BuildHingeForBubbleCommand>().Execute(HingeType.Normal, bubbles[2]);

                Binder.GetInstance<GameplayNoAllocCommands>().DestroyHingesCommand.Execute(bubbles[0].hinge);

                Assert.Equal(new[] { true, true, false, false }, bubbles.Select(b => b.GridNodeData.isDropped));
                Assert.Equal(BubbleState.Falling, bubbles[1].state);
            }
            finally
            {
                Remove(bubbles);
            }
        }

        /// <summary>The opening fly-by of a level 30 rows high starts 14 units up and scrolls back over the bottom row.</summary>
        [Fact]
        public void TheFlyByOfATallLevelLeavesItsBottomRowOnTheGrid()
        {
            // The bottom-row bubbles at columns 4 and 5 have to stay on the grid after the fly-by.
            var bubbles = GridBubbles(4, 5);
            var scroll = Binder.GetInstance<ILevelScrollEngine>();
            try
            {
                SceneTable.Build("GameplayScrollSkipDialogRoot");
                // Height is the world Y of row 29 plus one cell, which makes a level 30 rows high,
                // rows 0 to 29.
                scroll.Setup(HexGrid.RowToWorldY(29) + HexGrid.CELL_SIZE, ObjectiveType.GoldenHinges);
                Get<ShowLevelOverviewCommand>().ExecuteAsync();
                // The overview is started without awaiting it, and the engine is advanced 8
                // seconds so the fly-by can play out.
                Engine.RunFor(8f);

                Assert.Equal(new[] { false, false }, bubbles.Select(b => b.GridNodeData.isDropped));
            }
            finally
            {
                // Resetting the scroll in finally keeps the tall level from affecting later tests.
                scroll.Setup(0f, ObjectiveType.GoldenHinges);
                Remove(bubbles);
            }
        }

        /// <summary>The lowest house throws a hinge on its third miss, and only at a free bubble of the grid.</summary>
        [Theory]
        [InlineData(2, true, 2)]
        [InlineData(3, true, 0)]
        [InlineData(3, false, 3)]
        public void APigeonThrowsAHingeOnTheThirdMissWhenABubbleCanTakeIt(int misses, bool freeBubble, int penaltyLeft)
        {
            // Two misses leave the counter at 2. A third miss with a free bubble throws the hinge
            // and resets the counter to 0. Without a free bubble the counter reaches 3.
            var bubbles = GridBubbles(2, 3);
            var house = new PigeonHouseData();
            var houses = Binder.GetInstance<PigeonHouseModel>().pigeonHouses;
            try
            {
                // With no free bubble wanted, every bubble gets a bomb power-up.
                foreach (var bubble in bubbles.Where(_ => !freeBubble))
                {
                    bubble.powerUp = new PowerUpData { type = PowerUpType.Bomb };
                }
                var state = Binder.GetInstance<GameplayStateModel>();
                state.onScreenBubbles.Clear();
                state.onScreenBubbles.AddRange(bubbles);
                Binder.GetInstance<IPigeonHouseEngine>().CreateHouse(house, 2, 3);
                // Only this house is left in the shared model, so earlier houses take no misses.
                houses.Clear();
                houses.Add(house);

                for (int i = 0; i < misses; i++)
                {
                    Get<UpdatePigeonHousePenaltyCommand>().Execute();
                }

                Assert.Equal(penaltyLeft, house.penaltyCounter);
            }
            finally
            {
                houses.Clear();
                Remove(bubbles);
            }
        }

        /// <summary>
        /// One red shot is left; two bought shots are queued after it, shots left go from 1 to 3,
        /// and two extra shots are counted as bought.
        /// </summary>
        [Fact]
        public void BoughtShotsJoinTheCannonQueueAfterThoseLeftAndAddToTheShotsLeft()
        {
            var cannon = Binder.GetInstance<CannonModel>();
            var left = new CannonBubbleData { color = BubbleColor.Red };
            var bought = new List<CannonBubbleData> { new CannonBubbleData { color = BubbleColor.Green }, new CannonBubbleData { color = BubbleColor.Blue } };
            cannon.queue.Clear();
            cannon.queue.Add(left);
            cannon.shotsLeft = 1;
            cannon.extraShotsBought = 0;

            Get<EnqueueExtraShotsCommand>().Execute(bought);

            Assert.Equal(new[] { left }.Concat(bought), cannon.queue);
            Assert.Equal(3, cannon.shotsLeft);
            Assert.Equal(2, cannon.extraShotsBought);
        }

        /// <summary>
        /// Green is the only colour on screen. All four packages draw only green, and the random
        /// package is priced above the first.
        /// </summary>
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
