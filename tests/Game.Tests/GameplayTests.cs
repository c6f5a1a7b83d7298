/*
 * Two xUnit test classes check the bubble game. GameplayTests scripts a whole host run through
 * HostRun with commands such as tap, touch, release, wait, show and quit. It then checks that
 * expected log and UI fragments appear in the captured output in order. GameplayRuleTests launches
 * the game in this process once, builds the Gameplay scene, and resolves models, commands and
 * engines from its injection binder to test single rules directly. Since every rule test shares
 * that one context, each test first sets the model fields it depends on (score, combo, objective,
 * shots).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// The three taps go from the opening speech, through map level 001-001-001, to playing it.
        /// Tests pass them one by one, so more commands can follow.
        /// </summary>
        private static readonly string[] StartFirstLevel =
        {
            "tap CharacterSpeechFullScreenRoot/continueButton",
            "tap City/cityEngine/Map/Level 001-001-001",
            "tap CityStartLevelDialogNoTiersRoot/playButton",
        };

        [Fact]
        public void LevelStartsFromTheMapWithItsObjective()
        {
            // The label values asserted below are expected after the "show" command, which comes
            // after the level has opened.
            string output = new HostRun().Run(StartFirstLevel[0], StartFirstLevel[1], StartFirstLevel[2], "show", "quit");
            // Each fragment has to come after the one before it, so this checks the sequence scene
            // load, gameplay start, objective dialog and then labels, not just that they are
            // present.
            HostRun.InOrder(output, "Scene loaded: Gameplay", "Scene loaded: GameplayUIRoot", "[Breadcrumb] Gameplay start",
                "Scene loaded: GameplayObjectiveDialogRoot", "objectiveLabel = Break the golden hinges x1", "shotsLeftText = 20");
        }

        [Fact]
        public void TapAboveTheCannonShootsABubbleIntoTheGrid()
        {
            // The objective dialog is closed and the game waits before the touch and release at
            // one screen point. The shot counter falling from 20 (the first test's value) to 19
            // shows the shot was fired.
            string output = new HostRun().Run(StartFirstLevel[0], StartFirstLevel[1], StartFirstLevel[2],
                "tap GameplayObjectiveDialogRoot/okButton", "wait 1", "touch 540 960", "release 540 960", "wait 2", "show", "quit");
            HostRun.InOrder(output, "> release 540 960", "shotsLeftText = 19");
            // Starting at the echoed touch command means exceptions logged during startup are
            // ignored. If the echo is missing, IndexOf gives -1 and Substring throws, so the test
            // still fails.
            Assert.DoesNotContain("[Exception]", output.Substring(output.IndexOf("> touch 540 960")));
        }

        [Fact]
        public void TwoStraightShotsWinTheFirstLevelAndTheCitySavesItsRewardsAndOpensTheNext()
        {
            // One HostRun is used twice, so the second run reads the save folder that the first
            // run wrote.
            var run = new HostRun();
            // This script skips the map. After the speech it taps two highlight-area continue
            // buttons and closes the objective dialog, and the level loads on its own. Two
            // straight shots with three-second waits then end the level.
            string won = run.Run("tap CharacterSpeechFullScreenRoot/continueButton", "tap HighlightAreaRoot/continueButton",
                "tap HighlightAreaRoot/continueButton", "tap GameplayObjectiveDialogRoot/okButton", "wait 1", "touch 540 960", "release 540 960",
                "wait 3", "touch 540 960", "release 540 960", "wait 3", "show", "tap GameplayResultsRoot/continueButton", "wait 5", "show", "quit");
            // The results screen has to show 6 Common and 50 coins. After Continue, the City has
            // to select the next level and show the same totals in its resource bar.
            HostRun.InOrder(won, "Loading level: harbour_001", "lvl_id=0010010011, round_id=0010010011", "objectiveProgressLabel = 1/1",
                "resourcesLabel = Common 6", "coinsLabel = 50",
                "> tap GameplayResultsRoot/continueButton", "Scene loaded: City", "HandleLevelSelected 001-001-002",
                "resourceBarPanel/Common = 6", "resourceBarPanel/Coins = 50");
            // The trailing comma makes this match exactly one round, so a count such as 10 or 11
            // fails.
            Assert.Contains("\"roundsInCurrentSession\":1,", System.IO.File.ReadAllText(System.IO.Path.Combine(run.SaveFolder, "local_history.json")));

            // A later run on the same save folder has to show the next level's map button and the
            // same totals, which proves progress and rewards were saved.
            string again = run.Run("show", "quit");
            HostRun.InOrder(again, "button: City/cityEngine/Map/Level 001-001-002", "resourceBarPanel/Common = 6", "resourceBarPanel/Coins = 50");
        }

        /// <summary>Starts a test level from the debug level list: 2 harbour_101 (wins in one shot), 3 harbour_102 (one shot,
        /// loses), 4 fire, 5 pigeon house, 6 mine cart, 7 collectibles, 8 balloon, and shoots once straight up.</summary>
        private static string[] PlayListedLevel(int item, params string[] after)
        {
            // The script opens the debug level list and taps entry number item through the "#"
            // index suffix. It closes the objective dialog and shows the UI both before and after
            // one shot straight up.
            var lines = new System.Collections.Generic.List<string>
            {
                StartFirstLevel[0], "tap City/cityRoot/debugOptionsButton", "tap DebugOptionsRoot/showListOfLevelsButton",
                "tap GenericListRoot/content/itemButtonPrefab(Clone)#" + item, "wait 2", "tap GameplayObjectiveDialogRoot/okButton",
                "wait 1", "show", "touch 540 960", "release 540 960", "wait 4", "show",
            };
            // Extra commands run after the post-shot show, and quit is always last.
            lines.AddRange(after);
            lines.Add("quit");
            return lines.ToArray();
        }

        [Fact]
        public void AMatchExplodesAndTheCollectibleItHeldDropsAndScores()
        {
            string output = new HostRun().Run(PlayListedLevel(7));
            // A score of 40 equals what the score rule test gives for three exploded bubbles at
            // combo 0 (10 + 10 + 20, times 1).
            HostRun.InOrder(output, "> release 540 960", "objectiveProgressLabel = 1/1", "scoreLabel = 40");
        }

        /// <summary>8 is the balloon: it hovers under its hinged bubbles until the shot clears them, then climbs three units.</summary>
        [Theory]
        [InlineData(4, 1)]
        [InlineData(5, 1)]
        [InlineData(6, 1)]
        [InlineData(8, 3)]
        public void TheObjectiveCountsInTheUIAndCompletesTheLevel(int item, int goal)
        {
            string output = new HostRun().Run(PlayListedLevel(item));
            // Progress must read 0/goal before the shot and goal/goal once the results scene has
            // loaded, with a goal of 3 for the balloon and 1 for the others.
            HostRun.InOrder(output, "objectiveProgressLabel = 0/" + goal, "> release 540 960", "Scene loaded: GameplayResultsRoot",
                "objectiveProgressLabel = " + goal + "/" + goal);
            // Unlike the shot test, this checks the whole output for exceptions, startup included.
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AWinReturnsToTheCityAndALossOffersExtraShotsThenRetry()
        {
            // Entry 2 wins in one shot. Continue has to load the City, where the first map level
            // button is still listed.
            string won = new HostRun().Run(PlayListedLevel(2, "tap GameplayResultsRoot/continueButton", "wait 5", "show"));
            HostRun.InOrder(won, "> release 540 960", "Scene loaded: GameplayResultsRoot", "> tap GameplayResultsRoot/continueButton",
                "Load City", "Scene loaded: City", "button: City/cityEngine/Map/Level 001-001-001");

            // Entry 3 loses. The player declines extra shots, then the lost dialog's restart
            // reloads Gameplay, and the shot counter is back at 1.
            string lost = new HostRun().Run(PlayListedLevel(3, "tap GameplayExtraShotsDialogRoot/extraShotsPanel/cancelButton", "wait 2",
                "tap GameplayLostDialogRoot/restartButton", "wait 4", "show"));
            HostRun.InOrder(lost, "Scene loaded: GameplayOutOfShotsRoot", "Scene loaded: GameplayExtraShotsDialogRoot",
                "Scene loaded: GameplayLostDialogRoot", "> tap GameplayLostDialogRoot/restartButton", "Scene loaded: Gameplay", "shotsLeftText = 1");
        }
    }

    /// <summary>The bubble game's rules, on the Gameplay context that the launcher and the Gameplay scene build in this process.</summary>
    public class GameplayRuleTests
    {
        /// <summary>
        /// This is built once, when the class is first used, so every rule test shares one launched
        /// game and one context. State left by one test is visible to the next.
        /// </summary>
        private static readonly GameplayContextBootstrap Root = Start();

        private static GameplayContextBootstrap Start()
        {
            // The launch has to come before the scene is built, and the scene has to be built
            // before FindObjectOfType, or there is no bootstrap to find.
            HostRun.LaunchInProcess("gameplay");
            SceneTable.Build("Gameplay");
            return UnityEngine.Object.FindObjectOfType<GameplayContextBootstrap>();
        }

        private static T Get<T>()
        {
            // Instances come from the scene's own binder, so tests change the same models and
            // commands the game uses.
            return Root.context.injectionBinder.GetInstance<T>();
        }

        private static GridNodeData[] Nodes(params BubbleColor[] colors)
        {
            // Each colour becomes a grid-state bubble's node with no links. Tests add adjacency
            // and ropes themselves.
            return colors.Select(c => new BubbleData { color = c, state = BubbleState.Grid }.GridNodeData).ToArray();
        }

        /// <summary>Red 0 - red 1 - blue 2 - red 3, a rope from 3 to red 4, and red 5 apart.</summary>
        [Theory]
        [InlineData(false, 0, new[] { 0, 1 })]
        [InlineData(false, 3, new[] { 3 })]
        [InlineData(true, 0, new[] { 0, 1, 2, 3, 4 })]
        [InlineData(true, 5, new[] { 5 })]
        public void FloodFillsFollowOneColourOverAdjacencyOrEveryLinkIncludingRopes(bool connectivity, int start, int[] expected)
        {
            var nodes = Nodes(BubbleColor.Red, BubbleColor.Red, BubbleColor.Blue, BubbleColor.Red, BubbleColor.Red, BubbleColor.Red);
            foreach (var (a, b) in new[] { (0, 1), (1, 2), (2, 3) })
            {
                // Links are added both ways so a fill can go either way along the chain.
                nodes[a].adjacentNodes.Add(nodes[b]);
                nodes[b].adjacentNodes.Add(nodes[a]);
            }
            nodes[3].ropeConnectedNodes.Add(nodes[4]);
            nodes[4].ropeConnectedNodes.Add(nodes[3]);

            var found = new HashSet<GridNodeData>();
            // Going by the expected sets, the connectivity fill crosses colours and the rope (0
            // reaches 0 to 4, never 5). The colour fill stops at blue 2, and from 3 it does not
            // follow the rope to red 4.
            if (connectivity)
            {
                new ConnectivityFloodFill().FillFrom(nodes[start], found);
            }
            else
            {
                new ColorFloodFill().FillFrom(nodes[start], found);
            }

            // The HashSet has no order, so found nodes become sorted indices before they are
            // compared.
            Assert.Equal(expected, found.Select(n => Array.IndexOf(nodes, n)).OrderBy(i => i));
        }

        /// <summary>Grid bubbles at cells (4,0) and (5,0); a bubble coming from a point snaps beside (4,0) into the nearest free cell.</summary>
        [Theory]
        [InlineData(0f, 7.3f, 4, -1)]
        [InlineData(0.5f, 7.6f, 4, -1)]
        [InlineData(-1.4f, 8.1f, 3, 0)]
        [InlineData(-0.9f, 8.8f, 3, 1)]
        public void AShotBubbleSnapsIntoTheNearestFreeHexCellBesideTheBubbleItHit(float fromX, float fromY, int cellX, int cellY)
        {
            var engine = Get<IBubblesEngine>();
            var bubbles = Enumerable.Range(0, 3).Select(_ => new BubbleData { color = BubbleColor.Red, state = BubbleState.Grid }).ToArray();
            try
            {
                // Bubbles at (4,0) and (5,0) become the grid. Creating connections between them
                // gives them their neighbour links before the snap.
                engine.CreateBubble(new BubblesEngine.GridBubbleVO { bubble = bubbles[0], gridX = 4, gridY = 0 });
                engine.CreateBubble(new BubblesEngine.GridBubbleVO { bubble = bubbles[1], gridX = 5, gridY = 0 });
                Get<GameplayNoAllocCommands>().CreateConnectionsCommand.Execute(new List<GridNodeData> { bubbles[0].GridNodeData, bubbles[1].GridNodeData });
                // The third bubble is created at any cell and then moved to the test point,
                // standing in for a shot in flight.
                engine.CreateBubble(new BubblesEngine.GridBubbleVO { bubble = bubbles[2], gridX = 0, gridY = 6 });
                bubbles[2].Behaviour.transform.position = new Vector3(fromX, fromY, 0f);

                // The snap is computed against bubble 0. For example, coming from (0, 7.3) it has
                // to land on cell (4,-1).
                Get<IGridNodeEngine>().SnapGridNode(bubbles[2].GridNodeData, bubbles[0].GridNodeData);

                // The expected cell goes through the scene's hex grid to world space, with a 0.01
                // tolerance for float error.
                Vector3 expected = Root.hexGrid.ToWorldPosition(new IntVector2(cellX, cellY));
                Assert.True(Vector3.Distance(expected, bubbles[2].Behaviour.transform.position) < 0.01f, "snapped to " + bubbles[2].Behaviour.transform.position);
            }
            finally
            {
                // The bubbles are destroyed even on failure so the shared scene carries no
                // leftovers. Bubbles without a Behaviour are skipped.
                foreach (var bubble in bubbles.Where(b => b.Behaviour != null))
                {
                    UnityEngine.Object.DestroyImmediate(bubble.Behaviour.gameObject);
                }
            }
        }

        /// <summary>Weights 1 and 2.6 cap a sequence at one red and three blue; only colours offered are picked while they have room.</summary>
        [Theory]
        [InlineData(new[] { BubbleColor.Red, BubbleColor.Blue }, 2, 6)]
        [InlineData(new[] { BubbleColor.Blue }, 0, 8)]
        [InlineData(new[] { BubbleColor.Red }, 8, 0)]
        public void TheCannonRulePicksOfferedColoursWithinTheirCapsPerSequence(BubbleColor[] offered, int reds, int blues)
        {
            var colors = new Dictionary<ColorGroup, BubbleColor> { { ColorGroup.Group1, BubbleColor.Red }, { ColorGroup.Group2, BubbleColor.Blue } };
            // Weights 1 and 2.6 apply to groups 1 and 2, and the remaining zero weights allow no
            // other group.
            var rule = new CannonRule(new CannonSpawningRuleConfig { spawningProbabilities = new[] { 1f, 2.6f, 0, 0, 0 } }, colors);

            // Across eight picks with both colours offered, the expected 2 red and 6 blue make two
            // sequences of 1 red and 3 blue. With only one colour offered, all eight picks are
            // that colour.
            var picks = Enumerable.Range(0, 8).Select(_ => rule.GetNextColor(new HashSet<BubbleColor>(offered))).ToList();

            Assert.Equal(reds, picks.Count(c => c == BubbleColor.Red));
            Assert.Equal(blues, picks.Count(c => c == BubbleColor.Blue));
        }

        /// <summary>A tap at (dx, dy) world units from the cannon's input anchor; positive angles lean left, up to 75 degrees.</summary>
        [Theory]
        [InlineData(0f, 5f, CannonInputResultType.AimAndShoot, 0f)]
        [InlineData(-5f, 5f, CannonInputResultType.AimAndShoot, 45f)]
        [InlineData(5f, 5f, CannonInputResultType.AimAndShoot, -45f)]
        [InlineData(5f, 0.5f, CannonInputResultType.None, 0f)]
        [InlineData(0f, -3f, CannonInputResultType.None, 0f)]
        public void ATapAimsAndShootsWithinTheAngleLimitsAndNeverFromBelowTheCannon(float dx, float dy, CannonInputResultType type, float angle)
        {
            var cannon = Root.cannonEngine;
            var helper = new CannonInputHelper(cannon.inputAnchor, cannon.gameCamera, cannon.bubblesSwapArea);
            // The world offset is turned into a screen point through the game camera, so HandleTap
            // gets the same input as a real touch.
            Vector3 screen = cannon.gameCamera.WorldToScreenPoint(cannon.inputAnchor.position + new Vector3(dx, dy, 0f));

            CannonInputResult result = helper.HandleTap(screen);

            Assert.Equal(type, result.type);
            // For example, (5, 0.5) leans about 84 degrees, past the 75-degree limit, so the
            // result is None. (-5, 5) gives +45 because left is positive.
            Assert.Equal(angle, result.angle, 2);
        }

        [Fact]
        public void ATapOnTheQueuedBubbleSwaps()
        {
            var cannon = Root.cannonEngine;
            var helper = new CannonInputHelper(cannon.inputAnchor, cannon.gameCamera, cannon.bubblesSwapArea);

            // A tap on the centre of the queued bubble's swap area has to mean swap, not aim.
            var result = helper.HandleTap(cannon.gameCamera.WorldToScreenPoint(cannon.bubblesSwapArea.queuedBubbleSwapAreaCenter.position));

            Assert.Equal(CannonInputResultType.SwapBubbles, result.type);
        }

        /// <summary>Chain rewards 10, 10, 20, 30 exploded and 20, 20, 30, 40 dropped (the last repeats); combo multipliers 1, 1, 1.5, 2, 3.</summary>
        [Theory]
        [InlineData(3, ScoreEarningReason.Explosion, GridNodesExplosionReason.ShotToGrid, 0, 40, 1)]
        [InlineData(5, ScoreEarningReason.Explosion, GridNodesExplosionReason.PowerUp, 0, 100, 0)]
        [InlineData(2, ScoreEarningReason.Drop, GridNodesExplosionReason.ShotToGrid, 2, 60, 3)]
        [InlineData(1, ScoreEarningReason.Explosion, GridNodesExplosionReason.ShotToGrid, 9, 30, 10)]
        public void ScoreCountsEachBubbleByItsPlaceInTheChainTimesTheComboAndOnlyShotMatchesRaiseTheCombo(int bubbles, ScoreEarningReason earning,
            GridNodesExplosionReason reason, int combo, int score, int comboAfter)
        {
            var model = Get<ScoreModel>();
            // Score and combo are reset because the shared model keeps values from earlier tests.
            model.score = 0;
            model.combo = combo;
            var nodes = Nodes(Enumerable.Repeat(BubbleColor.Red, bubbles).ToArray()).ToList();

            // Score is computed before the combo goes up, so it uses the old combo. For three
            // drops at combo 2: 20 + 20 = 40, times 1.5 = 60, then the combo becomes 3.
            Get<GameplayNoAllocCommands>().UpdateScoreCommand.Execute(nodes, earning, reason);
            // Going by the cases, five power-up bubbles score 10 + 10 + 20 + 30 + 30 = 100 and
            // leave the combo at 0. One bubble at combo 9 scores 10 × 3 = 30.
            Get<GameplayNoAllocCommands>().IncrementScoreComboCommand.Execute(nodes, reason);

            Assert.Equal(score, model.score);
            Assert.Equal(comboAfter, model.combo);
        }

        [Theory]
        [InlineData(ObjectiveType.Balloon, 2, 5, 3, true)]
        [InlineData(ObjectiveType.Collectibles, 2, 5, 7, true)]
        [InlineData(ObjectiveType.GoldenHinges, 0, -1, 0, false)]
        public void AnObjectiveCompletesAtItsGoalAndOnlyABalloonStopsThere(ObjectiveType type, int progress, int delta, int expected, bool complete)
        {
            var objectives = Get<ObjectivesModel>();
            objectives.objectiveType = type;
            objectives.goal = 3;
            objectives.progress = progress;

            // With a goal of 3, a balloon at 2 + 5 stops at 3 and collectibles go on to 7. Golden
            // hinges at 0 - 1 stays at 0 and is not complete.
            Get<GameplayNoAllocCommands>().UpdateObjectiveCommand.Execute(type, delta);

            Assert.Equal(expected, objectives.progress);
            Assert.Equal(complete, objectives.IsComplete);
            // Updating a type other than the active objective throws.
            Assert.Throws<UnityException>(() => Get<GameplayNoAllocCommands>().UpdateObjectiveCommand.Execute(ObjectiveType.Fire, 1));
        }

        /// <summary>The shooting state ends once the objective is complete or the shots run out; a complete objective wins even on the last shot.</summary>
        [Theory]
        [InlineData(0, 5, "True")]
        [InlineData(1, 5, "True False")]
        [InlineData(1, 0, "True False")]
        [InlineData(0, 0, "True out of shots")]
        public void TheEndCheckPutsACompleteObjectiveBeforeRunningOutOfShots(int progress, int shotsLeft, string seenInOrder)
        {
            var objectives = Get<ObjectivesModel>();
            objectives.objectiveType = ObjectiveType.GoldenHinges;
            objectives.goal = 1;
            objectives.progress = progress;
            Get<CannonModel>().shotsLeft = shotsLeft;
            Get<LevelModel>().gameplayParameters = new alsanor.spiritbubbles.application.GameplayStartParameters { levelName = "harbour_102" };
            var seen = new List<bool>();
            // Each enable or disable of the pause button is recorded in order. The listener is
            // removed after the run so later tests do not write into this list.
            Get<GameplayUISignals>().toUI.setPauseButtonEnabled.AddListener(seen.Add);

            new ShootingState().Start(Root.context.injectionBinder.injector);
            // Half a second is long enough for the state to start (True) and, if the level has
            // ended, to turn the pause button off (False) or show the out-of-shots banner.
            Engine.RunFor(0.5f);
            Get<GameplayUISignals>().toUI.setPauseButtonEnabled.RemoveListener(seen.Add);

            var banner = alsanor.spiritbubbles.foundation.SceneRoot.GetInstance<GameplayOutOfShotsRoot>();
            // A complete objective on the last shot gives "True False" with no banner. With shots
            // left and nothing complete, only True is seen.
            Assert.Equal(seenInOrder, string.Join(" ", seen) + (banner != null ? " out of shots" : string.Empty));
            if (banner != null)
            {
                // The banner is removed so later tests do not find it.
                UnityEngine.Object.DestroyImmediate(banner.gameObject);
            }
        }
    }
}
