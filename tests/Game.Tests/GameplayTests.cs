using Xunit;

namespace Game.Tests
{
    public class GameplayTests
    {
        private static readonly string[] StartFirstLevel =
        {
            "tap CharacterSpeechFullScreenRoot/continueButton",
            "tap City/cityEngine/Map/Level 001-001-001",
            "tap CityStartLevelDialogNoTiersRoot/playButton",
        };

        [Fact]
        public void J21_LevelStartsFromTheMapWithItsObjective()
        {
            string output = new HostRun().Run(StartFirstLevel[0], StartFirstLevel[1], StartFirstLevel[2], "show", "quit");
            HostRun.InOrder(output, "Scene loaded: Gameplay", "Scene loaded: GameplayUIRoot", "[Breadcrumb] Gameplay start",
                "Scene loaded: GameplayObjectiveDialogRoot", "objectiveLabel = Break the golden hinges x1", "shotsLeftText = 20");
        }

        [Fact]
        public void J22_TapAboveTheCannonShootsABubbleIntoTheGrid()
        {
            string output = new HostRun().Run(StartFirstLevel[0], StartFirstLevel[1], StartFirstLevel[2],
                "tap GameplayObjectiveDialogRoot/okButton", "wait 1", "touch 540 960", "release 540 960", "wait 2", "show", "quit");
            HostRun.InOrder(output, "> release 540 960", "shotsLeftText = 19");
            Assert.DoesNotContain("[Exception]", output.Substring(output.IndexOf("> touch 540 960")));
        }

        /// <summary>Starts a test level from the debug level list: 2 harbour_101 (wins in one shot), 3 harbour_102 (one shot,
        /// loses), 4 fire, 5 pigeon house, 6 mine cart, 7 collectibles, and shoots once straight up.</summary>
        private static string[] PlayListedLevel(int item, params string[] after)
        {
            var lines = new System.Collections.Generic.List<string>
            {
                StartFirstLevel[0], "tap City/cityRoot/debugOptionsButton", "tap DebugOptionsRoot/showListOfLevelsButton",
                "tap GenericListRoot/content/itemButtonPrefab(Clone)#" + item, "wait 2", "tap GameplayObjectiveDialogRoot/okButton",
                "wait 1", "show", "touch 540 960", "release 540 960", "wait 4", "show",
            };
            lines.AddRange(after);
            lines.Add("quit");
            return lines.ToArray();
        }

        [Fact]
        public void J23_AMatchExplodesAndTheCollectibleItHeldDropsAndScores()
        {
            string output = new HostRun().Run(PlayListedLevel(7));
            HostRun.InOrder(output, "> release 540 960", "objectiveProgressLabel = 1/1", "scoreLabel = 40");
        }

        [Theory]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        public void J24_TheObjectiveCountsInTheUIAndCompletesTheLevel(int item)
        {
            string output = new HostRun().Run(PlayListedLevel(item));
            HostRun.InOrder(output, "objectiveProgressLabel = 0/1", "> release 540 960", "Scene loaded: GameplayResultsRoot", "objectiveProgressLabel = 1/1");
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void J28_AWinReturnsToTheCityAndALossOffersExtraShotsThenRetry()
        {
            string won = new HostRun().Run(PlayListedLevel(2, "tap GameplayResultsRoot/continueButton", "wait 5", "show"));
            HostRun.InOrder(won, "> release 540 960", "Scene loaded: GameplayResultsRoot", "> tap GameplayResultsRoot/continueButton",
                "Load City", "Scene loaded: City", "button: City/cityEngine/Map/Level 001-001-001");

            string lost = new HostRun().Run(PlayListedLevel(3, "tap GameplayExtraShotsDialogRoot/extraShotsPanel/cancelButton", "wait 2",
                "tap GameplayLostDialogRoot/restartButton", "wait 4", "show"));
            HostRun.InOrder(lost, "Scene loaded: GameplayOutOfShotsRoot", "Scene loaded: GameplayExtraShotsDialogRoot",
                "Scene loaded: GameplayLostDialogRoot", "> tap GameplayLostDialogRoot/restartButton", "Scene loaded: Gameplay", "shotsLeftText = 1");
        }
    }
}
