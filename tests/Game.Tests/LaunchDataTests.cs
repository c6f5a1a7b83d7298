/*
 * Checks launch, saved data and remote config in two ways. Some tests run the whole game in a
 * child process through HostRun, with files seeded into its save folder, and then read its printed
 * output and saved files. The others point the engine of this process at a fresh save folder and
 * call the services directly. Those in-process tests share the static engine, so each starts with
 * NewSaveFolder before building any service. A fetch coroutine is driven to its end by RunAll
 * rather than by a frame loop.
 */
using System;
using System.Collections;
using System.IO;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LaunchDataTests
    {
        /// <summary>
        /// Points the shared engine at a new, unique temporary save folder, so an in-process test
        /// finds no files left by earlier tests; the callers here ignore the returned path.
        /// </summary>
        private static string NewSaveFolder()
        {
            string save = Path.Combine(Path.GetTempPath(), "data-test-" + Guid.NewGuid().ToString("N"));
            Engine.Configure(AppContext.BaseDirectory, save);
            return save;
        }

        /// <summary>
        /// Writes a file under the run's sbs subfolder, creating the folder first, so the launched
        /// game finds it there at start; for example, user.json ends up at
        /// SaveFolder/sbs/user.json.
        /// </summary>
        private static void Seed(HostRun run, string file, string json)
        {
            string path = Path.Combine(run.SaveFolder, "sbs", file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, json);
        }

        /// <summary>
        /// Runs a coroutine to its end at once. Each yielded IEnumerator is run to completion,
        /// depth first, before the outer one continues, and any other yielded value is ignored, so
        /// waits take no time.
        /// </summary>
        private static void RunAll(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                {
                    RunAll(nested);
                }
            }
        }

        [Fact]
        public void LaunchReachesTheCityAndASecondRunStartsFromTheSavedProgress()
        {
            var run = new HostRun();
            // The first run writes user_progress.json, and its exact text is kept to show that the
            // second run, which starts from it, leaves it unchanged.
            var first = run.Run("quit");
            HostRun.InOrder(first, "SBS: remote config fetched", "Load City", "Scene loaded: City");
            var progress = File.ReadAllText(Path.Combine(run.SaveFolder, "user_data", "user_progress.json"));

            var second = run.Run("quit");
            HostRun.InOrder(second, "Load City", "Scene loaded: City");
            Assert.Equal(progress, File.ReadAllText(Path.Combine(run.SaveFolder, "user_data", "user_progress.json")));
        }

        [Fact]
        public void ARequiredUpdateBlocksTheLaunchWithItsPrompt()
        {
            var run = new HostRun();
            // Seeds the CI environment's remote config with a required version far above the
            // game's, so the launch shows the forced-update prompt instead of loading the city.
            Seed(run, "remote_config_" + SbsEnvironment.ID_CI + ".json", "{\"GeneralConfig\": {\"forceUpdateTo\": \"99.0.0\"}}");
            // The update button is expected to open a URL, and the absence of Load City anywhere
            // in the output shows the launch stopped at the prompt.
            var output = run.Run("tap ForceUpdateRoot/updateButton", "quit");
            HostRun.InOrder(output, "Force update to 99.0.0", "Scene loaded: ForceUpdateRoot", "Application.OpenURL");
            Assert.DoesNotContain("Load City", output);
        }

        [Fact]
        public void ServerGrantedCoinsAreAppliedOnceAndSaved()
        {
            var run = new HostRun();
            Seed(run, "user.json", "{\"user_id\": \"u1\"}");
            // The bucket is keyed by the seeded user id u1 and holds one pending command of type 2
            // with amount 500, which the test name reads as coins; the value is a JSON string
            // inside JSON, hence the double escaping.
            Seed(run, "bucket_Command.json", "{\"u1\": \"[{\\\"type\\\": 2, \\\"amount\\\": 500}]\"}");
            // Running twice shows the grant is not applied again at the second launch: the saved
            // coins stay 500 rather than 1000.
            run.Run("quit");
            run.Run("quit");
            var inventory = File.ReadAllText(Path.Combine(run.SaveFolder, "user_data", "user_inventory.json"));
            Assert.Contains("\\\"coins\\\":500", inventory);
        }

        [Fact]
        public void TheCurrentCitysBundlesAndBackgroundLoad()
        {
            var output = new HostRun().Run("quit");
            HostRun.InOrder(output, "harbour__config", "harbour__levels", "Scene loaded: City");
        }

        [Fact]
        public void ConfigsStartFromTheirDefaultsAndAFetchReplacesOnlyWhatTheServerSends()
        {
            NewSaveFolder();
            var configService = new ConfigService();
            configService.Init();
            // Before any fetch the configs hold their defaults, for example 3 as the maximum
            // lives.
            Assert.Equal(3, configService.GetConfig<LivesConfig>().livesMax);

            // Clears the stored time of the last successful fetch and switches to a new, unique
            // environment id before fetching.
            ConfigService.ResetSuccessfulFetchTime();
            configService.SwitchEnvironment("test-" + Guid.NewGuid().ToString("N"));
            RunAll(configService.Fetch());
            // After the fetch, the values the server sends replace the defaults, while configs it
            // does not send keep their default values.
            Assert.Equal(90, configService.GetConfig<LivesShopConfig>().refillCost);
            Assert.True(configService.GetConfig<FeatureFlagsConfig>().videoAds);
            Assert.Equal(100, configService.GetConfig<ExtraShotsConfig>().defaultCost);
        }

        [Theory]
        [InlineData(FeatureFlagOverrideValue.FollowRemote, true)]
        [InlineData(FeatureFlagOverrideValue.ForceDisabled, false)]
        [InlineData(FeatureFlagOverrideValue.ForceEnabled, true)]
        public void ADebugOverrideWinsOverTheRemoteFlag(FeatureFlagOverrideValue value, bool expected)
        {
            NewSaveFolder();
            var configService = new ConfigService();
            configService.Init();
            // Sets the remote values directly, videoAds on and achievements off, so every override
            // value gives a different pair of results.
            configService.GetConfig<FeatureFlagsConfig>().videoAds = true;
            configService.GetConfig<FeatureFlagsConfig>().achievements = false;
            // Traced per case: FollowRemote keeps true and false, ForceDisabled gives false for
            // both, and ForceEnabled gives true for both.
            DebugOptions.SetFeatureFlagOverride("videoAds", value);
            DebugOptions.SetFeatureFlagOverride("achievements", value);
            var flags = new FeatureFlags { _configService = configService };
            Assert.Equal(expected, flags.videoAds);
            Assert.Equal(value == FeatureFlagOverrideValue.ForceEnabled, flags.achievements);
            // Puts both flags back to FollowRemote, so later tests in this process see the remote
            // values.
            DebugOptions.SetFeatureFlagOverride("videoAds", FeatureFlagOverrideValue.FollowRemote);
            DebugOptions.SetFeatureFlagOverride("achievements", FeatureFlagOverrideValue.FollowRemote);
        }

        [Fact]
        public void UserDataSurvivesASaveAndLoad()
        {
            NewSaveFolder();
            var model = new UserDataModel { progress = new UserProgress(), inventory = new UserInventory() };
            // Two transactions, +120 and then -20, should leave 100 coins after the reload.
            model.ModifyInventory(new CoinsTransaction(120));
            model.ModifyInventory(new CoinsTransaction(-20));
            model.inventory.boosts["Fireball"] = 2;
            model.progress.GetCurrentCityProgress().levelsProgress["001-001-003"] = new LevelProgress(2, 900);
            model.progress.GetCurrentCityProgress().levelsProgress["001-002-005"] = new LevelProgress(3, 100);
            var service = new LocalUserDataService();
            service.Init();
            // The new folder holds no saved data before the first Save.
            Assert.False(service.HasSavedData());
            service.Save(model);

            var loaded = new UserDataModel();
            service.Load(loaded);
            Assert.Equal(100, loaded.inventory.coins);
            Assert.Equal(2, loaded.inventory.GetBoostAmount(BoostType.Fireball));
            Assert.Equal("001-001-003-2", loaded.progress.GetMaxTierPath().ToString());
        }

        [Fact]
        public void ATierOverrideFromTheRemoteConfigPatchesTheLevel()
        {
            NewSaveFolder();
            var configService = new ConfigService();
            configService.Init();
            ConfigService.ResetSuccessfulFetchTime();
            configService.SwitchEnvironment("test-" + Guid.NewGuid().ToString("N"));
            RunAll(configService.Fetch());
            var overrides = configService.GetConfig<ContentOverridesConfig>();
            var level = new LevelConfig { numberOfShots = 20, objectiveGoal = 1 };
            // The fetched overrides give 30 shots at tier path 1,1,2,2 and leave the objective at
            // 1. Patching again with tier 1,1,2,1 keeps 30, so that path carries no shot override.
            LoadLevelConfigCommand.PatchOverrides(level, overrides.GetLevelTierOverridesAtPath(new TierPath(1, 1, 2, 2)));
            Assert.Equal(30, level.numberOfShots);
            Assert.Equal(1, level.objectiveGoal);
            LoadLevelConfigCommand.PatchOverrides(level, overrides.GetLevelTierOverridesAtPath(new TierPath(1, 1, 2, 1)));
            Assert.Equal(30, level.numberOfShots);
        }

        [Fact]
        public void CitiesAreFoundByIndexAndById()
        {
            NewSaveFolder();
            var cities = new WorldCitiesContentHelper(Resources.Load<ContentListingWrapper>("ContentListing").contentListing);
            // Index 1 is harbour and index 2 is meadow. Index 9 has no city and yields null, and
            // index 2 counts as the last city.
            Assert.Equal("meadow", cities.GetCityContentForIndex(2).GetWorldCityConfig().cityId);
            Assert.Equal(1, cities.GetCityContentForId("harbour").GetWorldCityConfig().cityIndex);
            Assert.Null(cities.GetCityContentForIndex(9));
            Assert.True(cities.IsLastCity(2));
        }
    }
}
