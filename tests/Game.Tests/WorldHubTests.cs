/*
 * Checks the world hub, the debug options menu and the Pagination scroller. Some tests run
 * scripted HostRun sessions; others build one component from Host.SceneTable and step Engine
 * frames by hand. The constructor clears the engine and configures it with a fresh temp save
 * folder, so each test starts without another's state. The pagination tests move scrollRect
 * positions frame by frame under a simulated pointer, then let 60 frames pass before reading where
 * it settled.
 */
using System;
using System.IO;
using System.Linq;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.worldhub;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WorldHubTests
    {
        public WorldHubTests()
        {
            // xUnit creates a new instance for each test, so this runs before every test, and
            // ClearEngine comes before Configure.
            HostRun.ClearEngine();
            Engine.Configure(AppContext.BaseDirectory, Path.Combine(Path.GetTempPath(), "hub-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void TheHubShowsTheCitiesWithTheirMasteryLoadsTheNextOneAndTheBackKeyReturns()
        {
            // The debug menu sets two cities unlocked, and the world button opens the hub, whose
            // first visit runs CHOOSE_NEXT_CITY. The continue taps step through it, and the show
            // lists both cities, Harbour Town at 0 of 8.
            var output = new HostRun().Run(
                "tap City/cityRoot/debugOptionsButton",
                "type DebugOptionsRoot/citiesUnlockedField 2",
                "tap DebugOptionsRoot/closeButton",
                "tap City/cityRoot/worldButton",
                "show",
                "tap CharacterSpeechFullScreenRoot/continueButton",
                "tap CharacterSpeechFullScreenRoot/continueButton",
                "tap HighlightAreaRoot/continueButton",
                "show",
                "tap City/cityRoot/worldButton",
                "tap WorldHub/worldHubEngine/pagination/scrollRect/m_Content/pagePrefab(Clone)/button",
                "show",
                "tap City/cityRoot/worldButton",
                "back",
                "quit");

            // Meadow loads after the tutorial. Then the page button and back from the hub each
            // load harbour, and each load is checked through the first level button of that city.
            HostRun.InOrder(output,
                "Scene loaded: WorldHub", "Starting tutorial: CHOOSE_NEXT_CITY",
                "nameLabel = Harbour Town", "masteryLabel = 0 of 8", "nameLabel = Meadow Village",
                "SelectAndLoadCity: meadow", "Scene loaded: City", "button: City/cityEngine/Map/Level 002-001-001",
                "Scene loaded: WorldHub", "SelectAndLoadCity: harbour", "button: City/cityEngine/Map/Level 001-001-001",
                "Scene loaded: WorldHub", "> back", "SelectAndLoadCity: harbour", "Scene loaded: City");
            Assert.DoesNotContain("NotImplementedException", output);
        }

        [Fact]
        public void TheDebugMenuCheatsChangeWhatTheyNameAndThePickerStartsTheLevel()
        {
            // Coins are typed as 500 before a resource cheat button is tapped. The next show must
            // print Rare = 1,000 and Coins = 500, and the first item of the level list must start
            // harbour_001.
            var output = new HostRun().Run(
                "tap City/cityRoot/debugOptionsButton",
                "type DebugOptionsRoot/coinsField 500",
                "tap DebugOptionsRoot/resourceCheatsButtons1",
                "show",
                "tap DebugOptionsRoot/showListOfLevelsButton",
                "show",
                "tap GenericListRoot/content/itemButtonPrefab(Clone)",
                "quit");

            HostRun.InOrder(output,
                "Scene loaded: DebugOptionsRoot",
                "Rare = 1,000", "Coins = 500",
                "label = harbour_001", "label = harbour_002",
                "Loading level: harbour_001", "Scene loaded: Gameplay");
        }

        private static void Frames(int count)
        {
            // The drag test counts 60 frames per second, so 60 frames stand for one second.
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }

        private static T Build<T>() where T : Component
        {
            // Components of type T are recorded before the scene named after T is built, so Except
            // leaves only the new ones. Single fails the test if the build adds none or several.
            var before = UnityEngine.Object.FindObjectsOfType<T>();
            Assert.True(Host.SceneTable.Build(typeof(T).Name));
            Engine.Frame();
            return UnityEngine.Object.FindObjectsOfType<T>().Except(before).Single();
        }

        private static Pagination PaginationWithPages(int count)
        {
            var pagination = Build<Pagination>();
            // Adds count empty RectTransform pages. With 4 pages, pages 0 to 3 sit at normalized x
            // 0, 1/3, 2/3 and 1, which expectedPage / 3f relies on.
            for (int i = 0; i < count; i++)
            {
                pagination.AddPage(new GameObject("page" + i, typeof(RectTransform)).transform);
            }
            return pagination;
        }

        [Theory]
        [InlineData(1, 0.40f, 3f, 1)]   // slow and short: back to the nearest page
        [InlineData(1, 0.55f, 6f, 2)]   // slow and past the middle: the nearest page
        [InlineData(1, 0.40f, 0.1f, 2)] // flick forward: one page from the start page
        [InlineData(1, 0.30f, 0.1f, 0)] // flick back
        [InlineData(3, 1.05f, 0.1f, 3)] // flick past the last page stays on it
        public void ADragSnapsToTheNearestPageAndAFlickMovesOnePage(int startPage, float releasedAt, float seconds, int expectedPage)
        {
            var pagination = PaginationWithPages(4);
            pagination.ScrollToPageNoAnimation(startPage);
            // start is the normalized x of startPage, for example 1/3 for page 1 of 4.
            float start = pagination.scrollRect.normalizedPosition.x;

            Input.SimulatePointer(true, new Vector2(500, 900));
            Engine.Frame();
            // The press comes before the drag. The position then moves in equal steps over
            // seconds*60 frames: 0.1 s gives 6 frames and 6 s gives 360.
            int frames = Mathf.RoundToInt(seconds * 60);
            for (int i = 1; i <= frames; i++)
            {
                pagination.scrollRect.normalizedPosition = new Vector2(Mathf.Lerp(start, releasedAt, i / (float)frames), 0);
                Engine.Frame();
            }
            // The 60 frames after release give the snap time to finish before the position is
            // read.
            Input.SimulatePointer(false, new Vector2(500, 900));
            Frames(60);

            // Compared to three places: a flick from page 3 released at 1.05 must settle at 3/3 =
            // 1.
            Assert.Equal(expectedPage / 3f, pagination.scrollRect.normalizedPosition.x, 3);
        }

        [Fact]
        public void NextAfterTheOpeningJumpGoesToThePageAfterTheShownOne()
        {
            var pagination = PaginationWithPages(4);
            // After jumping straight to page 2, next must go to page 3 at normalized x 1.
            pagination.ScrollToPageNoAnimation(2);

            pagination.dots.nextButton.onClick.Invoke();
            Frames(60);

            Assert.Equal(1f, pagination.scrollRect.normalizedPosition.x, 3);
        }

        [Fact]
        public void LockedAndComingSoonPagesCannotBeChosenAndComeAfterTheCities()
        {
            // A city, a locked page and a coming-soon page are added in that order and become
            // pages 1, 2 and 3. Only the city page is interactable and shows its mastery panel.
            var engine = Build<WorldHubEngine>();
            int chosen = 0;
            engine.MiniatureSelectedSignal.AddListener(city => chosen = city);
            var miniature = UnityEngine.Object.Instantiate(engine.lockedMiniature);

            engine.AddMiniature(miniature, new WorldCityConfig { cityIndex = 1, cityId = "harbour" }, true, "2 of 8");
            engine.AddLockedMiniature(new WorldCityConfig { cityIndex = 2, cityId = "meadow" });
            engine.AddComingSoonMiniature();

            var pages = engine.pagination.scrollRect.content.GetComponentsInChildren<WorldHubMiniaturePage>();
            Assert.Equal(new[] { 1, 2, 3 }, pages.Select(p => p.city));
            Assert.Equal(new[] { true, false, false }, pages.Select(p => p.button.interactable));
            Assert.Equal(new[] { true, false, false }, pages.Select(p => p.masteryPanel.gameObject.activeSelf));
            // Clicking the first page's button must send its city index, 1, through
            // MiniatureSelectedSignal.
            pages[0].button.onClick.Invoke();
            Assert.Equal(1, chosen);
            // RectTransformOfMiniature takes the page number, so 3 must return the coming-soon
            // page's container.
            Assert.Same(pages[2].miniatureContainerTransform, engine.RectTransformOfMiniature(3));
        }

        [Theory]
        [InlineData("+on", FeatureFlagOverrideValue.ForceEnabled)]
        [InlineData("+off", FeatureFlagOverrideValue.ForceDisabled)]
        [InlineData("+on -on", FeatureFlagOverrideValue.FollowRemote)]
        [InlineData("+off -off", FeatureFlagOverrideValue.FollowRemote)]
        [InlineData("+on +off", FeatureFlagOverrideValue.ForceEnabled)]
        [InlineData("+off +on", FeatureFlagOverrideValue.ForceDisabled)]
        public void EachFeatureFlagToggleWritesItsOverride(string ticks, FeatureFlagOverrideValue expected)
        {
            // The override is reset to FollowRemote through a static call, so a value from an
            // earlier test does not carry into this one.
            DebugOptions.SetFeatureFlagOverride("videoAds", FeatureFlagOverrideValue.FollowRemote);
            var row = Build<DebugOptionsFeatureFlagsToggle>();
            row.SetupWithFlagKey("videoAds");
            // Each tick is a sign and a toggle name: -on switches force-enabled off, and +off
            // switches force-disabled on. Switching the toggle that set the override off again
            // returns to FollowRemote, while a second toggle switched on keeps the first override:
            // +on +off stays ForceEnabled.
            foreach (string tick in ticks.Split(' '))
            {
                Toggle toggle = tick.Substring(1) == "on" ? row.toggleForceEnabled : row.toggleForceDisabled;
                toggle.isOn = tick[0] == '+';
            }

            Assert.Equal(expected, DebugOptions.GetFeatureFlagOverride("videoAds"));
        }

        [Fact]
        public void TutorialAndOptionTogglesWriteTheirDebugOptions()
        {
            var row = Build<DebugOptionsTutorialsToggle>();
            row.Setup("intro", "T_hub_test");
            row.toggle.isOn = true;
            Assert.Contains("T_hub_test", DebugOptions.Instance.tutorialsToIgnore);
            row.toggle.isOn = false;
            Assert.DoesNotContain("T_hub_test", DebugOptions.Instance.tutorialsToIgnore);

            // The object stays inactive while the Toggle and DebugOptionsUIToggle are added and
            // propertyName is set. The toggle is then set to the opposite of dontUseLives, and the
            // option must follow it.
            var go = new GameObject("dontUseLives");
            go.SetActive(false);
            var toggle = go.AddComponent<Toggle>();
            go.AddComponent<DebugOptionsUIToggle>().propertyName = "dontUseLives";
            go.SetActive(true);
            toggle.isOn = !DebugOptions.Instance.dontUseLives;
            Assert.Equal(toggle.isOn, DebugOptions.Instance.dontUseLives);
        }
    }
}
