/*
 * Drives the game host through scripted commands such as show, tap, back and quit, and checks the
 * text it prints for the city tutorials, the daily challenge, the quit dialog and the rating
 * prompt. Player writes a UserDataModel through LocalUserDataService into the save folder of a new
 * HostRun, so the run starts from that saved progress. Some tests call the same HostRun twice, so
 * anything the first run completed must still be done in the second. The other tests build
 * DailyChallengeModel, SelectDailyChallengeLevelsCommand and RateMeConditionsCalculator directly
 * and check their rules without a host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// City tutorials, the daily challenge and the prompts, from the host's start, and the rules
    /// they rest on.
    /// </summary>
    public class TutorialTests
    {
        /// <summary>A player saved with the game's own user data service, main-branch levels 1..levels beaten.</summary>
        private static HostRun Player(int levels, Action<UserDataModel> setup = null)
        {
            // The run is created first because Engine.Configure is pointed at its SaveFolder, so
            // the service below saves into the folder this run uses.
            var run = new HostRun();
            var model = new UserDataModel { progress = new UserProgress(), inventory = new UserInventory() };
            // LAUNCH_LEVEL_FROM_MAP is marked done, so these players skip the welcome flow that a
            // fresh HostRun shows. The 1-level theory case depends on this to expect no tutorial.
            model.progress.tutorialsProgress.tutorialsCompleted.Add(Tutorials.LAUNCH_LEVEL_FROM_MAP);
            Engine.Configure(AppContext.BaseDirectory, run.SaveFolder);
            for (int level = 1; level <= levels; level++)
            {
                // Levels 1 to levels on city 1, branch 1 each get a LevelProgress keyed by the
                // NodePath text; levels = 2 fills 1-1-1 and 1-1-2, and levels = 0 fills none.
                model.progress.GetCurrentCityProgress().levelsProgress[new NodePath(1, 1, level).ToString()] = new LevelProgress(1, 0);
            }
            // Setup runs after the levels are filled and before the single Save, so it can add
            // tutorials, features or an inventory on top of that progress.
            setup?.Invoke(model);
            var service = new LocalUserDataService();
            service.Init();
            service.Save(model);
            return run;
        }

        [Fact]
        public void ANewPlayerIsWelcomedThenTapsTheHighlightedFirstLevelAndPlay()
        {
            // A fresh HostRun with no saved user, so the game itself starts the first tutorial.
            var run = new HostRun();
            // Back is sent while the highlight is up. The assertion further down checks that it
            // does not select the level.
            var output = run.Run("show", "tap CharacterSpeechFullScreenRoot/continueButton", "show",
                "back", "tap HighlightAreaRoot/continueButton", "show", "tap HighlightAreaRoot/continueButton", "quit");

            HostRun.InOrder(output, "Starting tutorial: LAUNCH_LEVEL_FROM_MAP", "00_spine_character_raccoon",
                "CharacterSpeechFullScreenRoot/speechBubbles0/label = Hi, welcome to town!",
                "> tap CharacterSpeechFullScreenRoot/continueButton", "pockets_greetings_continue",
                "HighlightAreaRoot/speechLabels2 = Tap the first level to begin.", "> back", "> tap HighlightAreaRoot/continueButton",
                "HandleLevelSelected 001-001-001", "Scene loaded: CityStartLevelDialogNoTiersRoot", "Scene loaded: HighlightAreaRoot",
                "button: CityStartLevelDialogNoTiersRoot/playButton", "button: HighlightAreaRoot/continueButton",
                "> tap HighlightAreaRoot/continueButton", "level1_tapped_play", "Loading level: harbour_001",
                "Completed tutorial: LAUNCH_LEVEL_FROM_MAP", "Gameplay start");
            // The output before the first tap on the highlight may not contain
            // HandleLevelSelected, so neither the speech screen nor back may start the level.
            Assert.DoesNotContain("HandleLevelSelected", output.Substring(0, output.IndexOf("> tap HighlightAreaRoot", StringComparison.Ordinal)));
            // A second run on the same save goes to the city with no tutorial, so the first run
            // must have saved the completion.
            var again = run.Run("quit");
            HostRun.InOrder(again, "Scene loaded: CityBackground", "No rate me");
            Assert.DoesNotContain("Starting tutorial", again);
        }

        [Theory]
        [InlineData(0, "Starting tutorial: LAUNCH_LEVEL_FROM_MAP")] // the first level is always unlocked
        [InlineData(1, "No rate me")]                               // tutorial done, nothing else qualifies
        [InlineData(6, "Starting tutorial: RESOURCE_COLLECTION")]   // 1-1-7 unlocked behind the built monument
        public void NodeTutorialsRunWhenTheirTriggerHoldsAndOnlyOnce(int levels, string expected)
        {
            // The 0 case uses a fresh run because Player would mark LAUNCH_LEVEL_FROM_MAP done.
            // Every Player case also gets building progress at 1-1-6, but only the 6-level case
            // reaches that node.
            HostRun run = levels == 0 ? new HostRun() : Player(levels, model =>
                model.progress.GetCurrentCityProgress().SetBuildingProgress(new NodePath(1, 1, 6), new BuildingProgress()));

            var output = run.Run("quit");

            HostRun.InOrder(output, "Scene loaded: CityBackground", expected);
        }

        [Fact]
        public void EveryNodeTutorialHasItsNodeAndTheLevelsLeadingToItInTheCityData()
        {
            // The engine is configured with a new, unique temp folder, so this test shares no save
            // data with other tests.
            Engine.Configure(AppContext.BaseDirectory, Path.Combine(Path.GetTempPath(), "tutorial-data-" + Guid.NewGuid().ToString("N")));
            var cities = new WorldCitiesContentHelper(Resources.Load<ContentListingWrapper>("ContentListing").contentListing);
            foreach (CityNodeTutorial tutorial in Tutorials.GetCityNodeTutorials())
            {
                // The tutorial's city index is mapped to a cityId, which names the StreamingAssets
                // folder holding that city's config.json; a cityId of harbour reads
                // harbour__config/config.json.
                string cityId = cities.GetCityContentForIndex(tutorial.path.city).GetWorldCityConfig().cityId;
                string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", cityId + "__config", "config.json"));
                var city = new CityModel();
                // LitJson parses the file into CityConfigWrapper, and the city is set up with
                // empty progress and default configs, which is enough for the node and building
                // lookups below.
                city.Setup(((CityConfigWrapper)LitJson.JsonMapper.ToObject(json, typeof(CityConfigWrapper))).config, new CityProgress(), new TutorialsProgress(),
                    new BalancingGeneralConfig(), new UserInventory(), new ContentOverridesConfig());

                // Every level from 1 to the tutorial's own level on its branch must exist in the
                // config, so the node can be reached; a tutorial at level 7 checks levels 1
                // through 7.
                for (int level = 1; level <= tutorial.path.level; level++)
                {
                    Assert.True(city.cityConfig.GetLevelNodeConfig(new NodePath(tutorial.path.city, tutorial.path.branch, level)) != null, tutorial.tutorialId + " level " + level);
                }
                // Only tutorials triggered by LevelUnlocked may lack a building path; every other
                // trigger needs its node among the city's building paths.
                Assert.True(tutorial.trigger == CityNodeTutorial.Trigger.LevelUnlocked || city.GetBuildingsPaths().Contains(tutorial.path), tutorial.tutorialId);
            }
        }

        [Fact]
        public void AnUnbuiltMonumentTooDearInTheFirstCityStartsTheOnDemandTutorial()
        {
            // With four levels beaten and no building progress saved at 1-1-4, tapping that
            // building starts the tutorial for missing resources before the build dialog shows.
            var output = Player(4).Run("tap City/cityEngine/Map/Building 001-001-004", "show", "quit");
            HostRun.InOrder(output, "HandleBuildingSelected 001-001-004", "Starting tutorial: MONUMENT_NOT_ENOUGH_RESOURCES",
                "Scene loaded: BuildMonumentDialogRoot", "speechLabels2 = We don't have enough resources for this monument yet.");
        }

        [Fact]
        public void TheDailyChallengeShowsInTheBarAndPaysItsRewardWhenItsLevelsAreCleared()
        {
            // Both features are unlocked and no challenge is saved, so the bar must show 0 of 3
            // and the details dialog must show a reward of x1.
            var output = Player(2, model =>
            {
                model.progress.tutorialsProgress.featuresUnlocked.AddRange(new[] { UnlockableFeatures.DAILY_CHALLENGE, UnlockableFeatures.REMOVE_HINGE_BOOST });
            }).Run("show", "tap ResourceBarRoot/dailyChallengePanel/getDetailsButton", "show", "quit");

            HostRun.InOrder(output, "ResourceBarRoot/dailyChallengePanel/countLabel = 0 of 3", "> tap ResourceBarRoot/dailyChallengePanel/getDetailsButton",
                "Scene loaded: DailyChallengeProgressDialogRoot", "DailyChallengeProgressDialogRoot/objectiveCountLabel = 0 of 3",
                "DailyChallengeProgressDialogRoot/rewardCountLabel = x1");

            var cleared = Player(2, model =>
            {
                model.progress.tutorialsProgress.featuresUnlocked.Add(UnlockableFeatures.DAILY_CHALLENGE);
                // This challenge has no remainingNodes, and the reward dialog opens at start with
                // the reward amount of 2. A refreshTime an hour ahead keeps it active, as the
                // IsActive theory requires.
                model.inventory.dailyChallengeModel = new DailyChallengeModel
                {
                    uuid = "cleared", city = 1, valid = true, reward = new Reward(BoostType.Fireball, 2), refreshTime = DateTime.Now.AddHours(1)
                };
            });
            var rewarded = cleared.Run("show", "tap DailyChallengeRewardDialogRoot/collectButton", "show", "quit");

            HostRun.InOrder(rewarded, "Scene loaded: DailyChallengeRewardDialogRoot", "DailyChallengeRewardDialogRoot/rewardCountLabel = x2",
                "> tap DailyChallengeRewardDialogRoot/collectButton");
            // Only the output after the last show is searched, and there the bar must no longer
            // print a challenge count once the reward is collected.
            Assert.DoesNotContain("dailyChallengePanel/countLabel", rewarded.Substring(rewarded.LastIndexOf("> show", StringComparison.Ordinal)));
            // The expected text has backslash-escaped quotes, so collected:true is matched inside
            // JSON that is stored as a string within user_inventory.json.
            Assert.Contains("\\\"collected\\\":true", File.ReadAllText(Path.Combine(cleared.SaveFolder, "user_data", "user_inventory.json")));

            // Nine levels beaten and two later tutorials completed, so 1-1-10 can be tapped with
            // no tutorial in the way. 1-1-10 is one of the challenge's three remaining nodes.
            var won = Player(9, model =>
            {
                model.progress.tutorialsProgress.tutorialsCompleted.AddRange(new[] { Tutorials.CONSTRUCTION_SITES_AND_TIERS, Tutorials.BUILD_RESTAURANT });
                model.progress.tutorialsProgress.featuresUnlocked.Add(UnlockableFeatures.DAILY_CHALLENGE);
                model.inventory.dailyChallengeModel = new DailyChallengeModel
                {
                    uuid = "running", city = 1, valid = true, reward = new Reward(BoostType.Fireball, 2), refreshTime = DateTime.Now.AddHours(1),
                    remainingNodes = new List<NodePath> { new NodePath(1, 1, 4), new NodePath(1, 1, 10), new NodePath(1, 1, 5) }
                };
            }).Run("show", "tap City/cityEngine/Map/Level 001-001-010", "tap CityStartLevelDialogNoTiersRoot/playButton", "tap GameplayObjectiveDialogRoot/okButton",
                "touch 540 960", "release 540 960", "tap GameplayResultsRoot/continueButton", "show", "quit");

            // Touch and release at 540, 960 end the level. The win is reported with in_dc=1, and
            // back in the city the count must go from 0 of 3 to 1 of 3.
            HostRun.InOrder(won, "dailyChallengePanel/countLabel = 0 of 3", "Loading level: harbour_101, nodePath: 001-001-010", "> release 540 960",
                "in_dc=1", "> tap GameplayResultsRoot/continueButton", "Scene loaded: City", "dailyChallengePanel/countLabel = 1 of 3");
        }

        [Fact]
        public void TheWinDailyChallengeCheatOutlastsTheCityReloadsSync()
        {
            // The win cheat is used from the debug menu. The reward dialog must load after the
            // City scene reloads, so the sync on reload must not erase the win.
            var output = Player(2, model => model.progress.tutorialsProgress.featuresUnlocked.AddRange(
                new[] { UnlockableFeatures.DAILY_CHALLENGE, UnlockableFeatures.REMOVE_HINGE_BOOST }))
                .Run("tap City/cityRoot/debugOptionsButton", "tap DebugOptionsRoot/winDailyChallengeButton", "quit");

            HostRun.InOrder(output, "> tap DebugOptionsRoot/winDailyChallengeButton", "Scene loaded: City", "Scene loaded: DailyChallengeRewardDialogRoot");
        }

        [Theory]
        [InlineData(1, true, false, true)]   // running
        [InlineData(-1, true, false, false)] // past its local refresh time
        [InlineData(1, true, true, false)]   // reward collected
        [InlineData(1, false, false, false)] // never set up
        public void AChallengeIsActiveOnlyWhileValidUncollectedAndBeforeItsRefreshTime(int hoursLeft, bool valid, bool collected, bool active)
        {
            // refreshTime uses local DateTime.Now, so hoursLeft = -1 puts it an hour in the past;
            // valid and collected come straight from the case.
            var challenge = new DailyChallengeModel { valid = valid, collected = collected, refreshTime = DateTime.Now.AddHours(hoursLeft) };

            Assert.Equal(active, challenge.IsActive());
        }

        [Theory]
        [InlineData(5, 30, 6, 0, 0)]  // before the refresh hour: today
        [InlineData(6, 0, 6, 0, 1)]   // at it: tomorrow
        [InlineData(23, 59, 6, 0, 1)]
        public void AChallengeRunsToTheNextLocalRefreshTime(int hour, int minute, int refreshHour, int refreshMinute, int days)
        {
            // Only the hour and minute vary. At 05:30 with a 06:00 refresh the result is 06:00
            // that same day, and at exactly 06:00 it is 06:00 the next day.
            var now = new DateTime(2024, 3, 31, hour, minute, 0);

            var next = SetupNewDailyChallengeModelCommand.NextRefreshTime(now, refreshHour, refreshMinute);

            Assert.Equal(new DateTime(2024, 3, 31, refreshHour, refreshMinute, 0).AddDays(days), next);
        }

        [Fact]
        public void ChallengeLevelsArePlayedUnmasteredOnesFirstInAnyOrder()
        {
            // Four levels on city 1, branch 1, each with two tiers. Only levels 1 and 2 get
            // progress, and every pick of two must be exactly those, never 3 or 4.
            var config = new CityConfig();
            for (int level = 1; level <= 4; level++)
            {
                config.levelNodes.Add(new LevelNodeConfig { path = new NodePath(1, 1, level), tiers = new List<LevelTierConfig> { new LevelTierConfig(), new LevelTierConfig() } });
            }
            var progress = new CityProgress();
            progress.levelsProgress[new NodePath(1, 1, 1).ToString()] = new LevelProgress(1, 0);
            progress.levelsProgress[new NodePath(1, 1, 2).ToString()] = new LevelProgress(1, 0);
            var cityModel = new CityModel();
            cityModel.Setup(config, progress, new TutorialsProgress(), new BalancingGeneralConfig(), new UserInventory(), new ContentOverridesConfig());
            var select = new SelectDailyChallengeLevelsCommand { _cityModel = cityModel };

            var orders = new HashSet<string>();
            // Each of 100 picks must give the set {1, 2}. Across all picks both orders, 1,2 and
            // 2,1, must appear, so the order is not fixed.
            for (int i = 0; i < 100; i++)
            {
                List<NodePath> picked = select.Execute(2);
                Assert.Equal(new[] { 1, 2 }, new SortedSet<int>(picked.ConvertAll(path => path.level)));
                orders.Add(string.Join(",", picked));
            }
            Assert.Equal(2, orders.Count);
        }

        [Fact]
        public void BackInTheCityAsksToQuitAndQuitEndsTheGame()
        {
            // Back opens the quit dialog and cancel closes it. A second back reopens it, and quit
            // then ends in Application.Quit.
            var output = Player(1).Run("back", "show", "tap QuitDialogRoot/cancelButton", "back", "tap QuitDialogRoot/quitButton", "quit");

            HostRun.InOrder(output, "> back", "Scene loaded: QuitDialogRoot", "button: QuitDialogRoot/quitButton",
                "> tap QuitDialogRoot/cancelButton", "> back", "> tap QuitDialogRoot/quitButton", "type=quit", "Application.Quit");
        }

        [Fact]
        public void TheServerTriggersTheRatingPromptAndADislikeLeadsToFeedback()
        {
            var run = Player(1);
            // command_bucket.json, holding one command whose type is the integer value of
            // TriggerRateScreen, is written to the save folder before the run starts.
            File.WriteAllText(Path.Combine(run.SaveFolder, "command_bucket.json"), "[{\"type\":" + (int)SbsCommandType.TriggerRateScreen + "}]");

            var output = run.Run("show", "tap RateMeYesNoRoot/noButton", "tap RateMeFeedbackRoot/okButton", "tap RateMeThankYouRoot/okButton", "quit");

            HostRun.InOrder(output, "step=start", "RateMeYesNoRoot/label = Are you enjoying the game?", "> tap RateMeYesNoRoot/noButton",
                "step=no_dont_like", "> tap RateMeFeedbackRoot/okButton", "Scene loaded: RateMeThankYouRoot",
                "> tap RateMeThankYouRoot/okButton", "step=submitted_feedback");
            // A second run must name didNotLikeCurrentV as the reason the prompt is skipped, so
            // the dislike must have been saved.
            var again = run.Run("quit");
            HostRun.InOrder(again, "No rate me: didNotLikeCurrentV");
        }

        /// <summary>
        /// Every theory case starts from these thresholds: 3 sessions without a crash, city 1,
        /// level 3 on the main branch, tier 1, 2 rounds this session and 24 hours between showings.
        /// </summary>
        private static RateMeConditions Config()
        {
            return new RateMeConditions
            {
                isEnabled = true, minSessionsWithoutCrash = 3, minCity = 1, minLevelOnMainInCity = 3, minTierOnLevel = 1,
                minRoundsInSession = 2, minHoursBetweenDisplay = 24
            };
        }

        [Theory]
        [InlineData("", "")]
        [InlineData("crash", "recentCrash")]
        [InlineData("shown10hAgo", "time")]
        [InlineData("shown30hAgo", "")]
        [InlineData("oneRound", "minRounds")]
        [InlineData("cityTwoUnvisited", "minLevel")]
        [InlineData("never,disliked", "never,didNotLikeCurrentV")]
        [InlineData("never,crash,forced", "")]
        public void RateMeShowsOnlyWhenEveryConditionHolds(string situation, string failures)
        {
            // This baseline passes every check, as the empty situation case proves. Each part
            // named in the situation changes one field to fail one condition.
            var history = new LocalHistorySerialized { roundsInCurrentSession = 2 };
            var progress = new UserProgress();
            progress.GetCurrentCityProgress().levelsProgress[new NodePath(1, 1, 3).ToString()] = new LevelProgress(1, 0);
            var config = Config();
            // An empty situation splits into one empty part, which matches no case and leaves the
            // baseline untouched.
            foreach (var part in situation.Split(','))
            {
                switch (part)
                {
                    case "crash": history.sessionsSinceLastCrash = 1; break;
                    case "shown10hAgo": history.rateMe.lastShowedAt = DateTime.UtcNow.AddHours(-10); break;
                    case "shown30hAgo": history.rateMe.lastShowedAt = DateTime.UtcNow.AddHours(-30); break;
                    case "oneRound": history.roundsInCurrentSession = 1; break;
                    // Requiring city 2 with two cities unlocked but no progress in city 2 fails on
                    // minLevel, not on the city.
                    case "cityTwoUnvisited": config.minCity = 2; progress.worldProgress.citiesUnlocked = 2; break;
                    case "never": history.rateMe.neverShowAgain = true; break;
                    case "disliked": history.rateMe.didNotLikeCurrentVersion = true; break;
                    // forceTrigger overrides other failures: never,crash,forced expects an empty
                    // failure string.
                    case "forced": history.rateMe.forceTrigger = true; break;
                }
            }

            var conditions = new RateMeConditionsCalculator(config, history, progress);

            // Failures are joined with commas in a fixed order, never before didNotLikeCurrentV.
            // AreConditionsSatisfied must be true exactly when the string is empty.
            Assert.Equal(failures, conditions.FailureString);
            Assert.Equal(failures.Length == 0, conditions.AreConditionsSatisfied);
        }
    }
}
