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
    }
}
