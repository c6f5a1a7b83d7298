/*
 * Tests of the city map and the city rules, in two styles. The end-to-end tests write a save with
 * Player, replay a script of taps, touches and waits through HostRun.Run, and then check the
 * printed output, or the saved progress file read by Saved. The unit tests build a CityModel from
 * a three-level config in Model, with beaten levels from Beaten, and query it directly.
 * ResourceCollection, NodePath, TierPath and FactoryResourceCalculator are also tested on their
 * own. Player has to return its HostRun before Run is called, because the save it writes is what
 * the run starts from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CityTests
    {
        /// <summary>
        /// Prefix of the map's node hierarchy; level and building buttons are addressed as MAP +
        /// "Level 001-001-001" or MAP + "Building 001-001-004".
        /// </summary>
        private const string MAP = "City/cityEngine/Map/";

        /// <summary>
        /// A player past the first tutorial, with these levels of the first city beaten at tier 1 and
        /// these coins and resources, saved with the game's own user data service.
        /// </summary>
        private static HostRun Player(int coins, string[] beatenLevels, params Resource[] resources)
        {
            // The run is created first because its SaveFolder is where the save below goes and
            // where Saved later reads it from.
            var run = new HostRun();
            var model = new UserDataModel { progress = new UserProgress(), inventory = new UserInventory { coins = coins } };
            // These three completed tutorials and the unlocked RESOURCES feature put the player
            // past the first tutorial; the first test relies on the resource bar scene loading for
            // this player.
            model.progress.tutorialsProgress.tutorialsCompleted.Add(Tutorials.LAUNCH_LEVEL_FROM_MAP);
            model.progress.tutorialsProgress.tutorialsCompleted.Add(Tutorials.MONUMENT_NOT_ENOUGH_RESOURCES);
            model.progress.tutorialsProgress.tutorialsCompleted.Add(Tutorials.FORCE_TAP_SECOND_MONUMENT);
            model.progress.tutorialsProgress.featuresUnlocked.Add(UnlockableFeatures.RESOURCES);
            // Levels and resources are written into the current city's progress, which for a fresh
            // UserProgress is the one the map opens on.
            CityProgress city = model.progress.GetCurrentCityProgress();
            foreach (string level in beatenLevels)
            {
                // Each level is stored as beaten at one tier, keyed by its path string; a level
                // listed twice just overwrites its entry.
                city.levelsProgress[level] = new LevelProgress(1, 100);
            }
            foreach (Resource resource in resources)
            {
                // AddResource sums amounts of the same type, as the ResourceCollection test shows
                // with 5 + 3 = 8, so repeated types add up.
                city.gatheredResources.AddResource(resource);
            }
            // Engine.Configure comes before the service is created and initialised, so the save
            // lands under run.SaveFolder, where Saved looks for it.
            Engine.Configure(AppContext.BaseDirectory, run.SaveFolder);
            var service = new LocalUserDataService();
            service.Init();
            service.Save(model);
            return run;
        }

        /// <summary>
        /// Builds the beaten-level list with the extra paths first, then 001-001-001 up to the
        /// given level; Levels(0) gives only the extras, and Levels(6, "001-001-020") gives seven
        /// paths.
        /// </summary>
        private static string[] Levels(int upTo, params string[] more)
        {
            var levels = new List<string>(more);
            for (int level = 1; level <= upTo; level++)
            {
                // NodePath.ToString pads each part to three digits, so level 4 becomes
                // "001-001-004".
                levels.Add(new NodePath(1, 1, level).ToString());
            }
            return levels.ToArray();
        }

        /// <summary>
        /// Returns the raw JSON text; the assertions look for backslash-escaped quotes, so the
        /// values they match sit inside an escaped string in this file.
        /// </summary>
        private static string Saved(HostRun run)
        {
            return File.ReadAllText(Path.Combine(run.SaveFolder, "user_data", "user_progress.json"));
        }

        [Fact]
        public void CityOpensWithMapResourceBarAndWorkingHudButtons()
        {
            // A player with 120 coins and no beaten level. The script prints the screen, opens and
            // closes the shop, and then goes to the world hub.
            var output = Player(120, Levels(0)).Run("show", "tap City/cityRoot/shopButton", "back", "tap City/cityRoot/worldButton", "quit");

            HostRun.InOrder(output, "Scene loaded: ResourceBarRoot", "Scene loaded: FlyingIconOverlayRoot", "Scene loaded: CityBackground",
                "button: " + MAP + "Level 001-001-001", "text: ResourceBarRoot/resourceBarPanel/Coins = 120",
                "Show Modal: TabbedShopRoot", "Load WorldHub", "Scene loaded: WorldHub");
            // With nothing beaten, only the first level has a button on the map.
            Assert.DoesNotContain("button: " + MAP + "Level 001-001-002", output);
        }

        /// <summary>Level 4 stays locked behind the unbuilt roadblock at 001-001-003, so the first win of level 3 opens no dialog.</summary>
        [Fact]
        public void AFirstWinOpensNoLockedNextLevel()
        {
            // Levels 1 and 2 are beaten, so level 3 can be started. Two tap-and-release pairs at
            // the screen centre fire two shots, each followed by a wait, before the results screen
            // is continued.
            var output = Player(0, Levels(2)).Run("tap " + MAP + "Level 001-001-003", "tap CityStartLevelDialogNoTiersRoot/playButton",
                "tap GameplayObjectiveDialogRoot/okButton", "wait 1", "touch 540 960", "release 540 960", "wait 3", "touch 540 960", "release 540 960",
                "wait 3", "tap GameplayResultsRoot/continueButton", "wait 5", "quit");

            HostRun.InOrder(output, "nodePath: 001-001-003", "> tap GameplayResultsRoot/continueButton", "No rate me");
            // The next level must never be selected, because it stays locked behind the roadblock.
            Assert.DoesNotContain("HandleLevelSelected 001-001-004", output);
        }

        /// <summary>
        /// The first touch at the screen centre opens level 2. A swipe from x = 100 to x = 980 then
        /// moves the map to level 1, and playing it spends a life.
        /// </summary>
        [Fact]
        public void ALevelNodeTouchedThenSwipedToThePreviousOneAndPlayedSpendsALifeAndAsksForGameplay()
        {
            // The map centres the last unlocked level, 001-001-002, on the 1080x1920 screen.
            var output = Player(0, Levels(1)).Run("touch 540 960", "release 540 960", "show",
                "touch 100 960", "drag 980 960", "release 980 960", "show", "tap CityStartLevelDialogNoTiersRoot/playButton", "quit");

            // The boost unlock labels are checked while the level 2 dialog is open, before the
            // swipe changes its title to Level 1.
            HostRun.InOrder(output, "HandleLevelSelected 001-001-002", "text: CityStartLevelDialogNoTiersRoot/titleLabel = Level 2",
                "fireballBoostItem/unlockLevelLabel = Unlocks at level 13", "bombRushBoostItem/unlockLevelLabel = Unlocks at level 14",
                "> release 980 960", "text: CityStartLevelDialogNoTiersRoot/titleLabel = Level 1", "level1_tapped_play",
                "Loading level: harbour_001, nodePath: 001-001-001, tier: 1", "lives=2");
        }

        /// <summary>
        /// Builds the first factory type, collects it, upgrades it once and then tries a second
        /// upgrade.
        /// </summary>
        [Fact]
        public void FactoryIsBuiltForCoinsCollectedUpgradedAndAnUnaffordableUpgradeRefused()
        {
            // 500 coins: the resource bar reads 450 after the build, and the second upgrade cannot
            // be paid for, so the coin shop suggestion opens instead.
            var run = Player(500, Levels(1));
            var output = run.Run("tap " + MAP + "Building 001-001-001", "tap BuildFactoryDialogRoot/buildButton",
                "tap SelectFactoryTypeDialogRoot/selectableFactoryItems0/button", "tap " + MAP + "Building 001-001-001", "show",
                "tap " + MAP + "Building 001-001-001/Upgrade", "tap UpgradeFactoryDialogRoot/upgradeButton",
                "tap " + MAP + "Building 001-001-001/Upgrade", "tap UpgradeFactoryDialogRoot/upgradeButton", "quit");

            HostRun.InOrder(output, "ta=build_factory", "nc=-50", "ta=collect_factory", "nr1=3",
                "text: ResourceBarRoot/resourceBarPanel/Common = 3", "text: ResourceBarRoot/resourceBarPanel/Coins = 450",
                "ta=upgrade_factory", "nc=-400", "City upgrade_factory", "Show Modal: CoinsShopSuggestedItemsRoot");
            // Only one upgrade went through, so the saved tier index is 1.
            Assert.Contains("\\\"upgradeTierIndex\\\":1", Saved(run));
        }

        /// <summary>
        /// Builds the monuments at 004, 006 and 020; building the one at 020 has to unlock the
        /// second city.
        /// </summary>
        [Fact]
        public void MonumentsAreBuiltWithResourcesAndTheLastOneUnlocksTheNextCity()
        {
            // The supplies match the three expected fragments exactly: 3 + 200 + 3 Common makes
            // 206, with 100 Rare and 50 Epic, which is why the Common bar ends at 0.
            var run = Player(0, Levels(6, "001-001-020"), new Resource(Resource.Type.Common, 206), new Resource(Resource.Type.Rare, 100), new Resource(Resource.Type.Epic, 50));
            var output = run.Run("tap " + MAP + "Building 001-001-004", "tap BuildMonumentDialogRoot/buildButton",
                "tap " + MAP + "Building 001-001-006", "tap BuildMonumentDialogRoot/buildButton",
                "tap " + MAP + "Building 001-001-020", "tap BuildMonumentDialogRoot/buildButton", "show", "quit");

            HostRun.InOrder(output, "ta=build_monument", "nr1=-3", "ta=build_monument", "nr1=-200, nr2=-100, nr3=-50", "ta=build_monument", "nr1=-3",
                "text: ResourceBarRoot/resourceBarPanel/Common = 0");
            // The save records two unlocked cities after the last monument is built.
            Assert.Contains("\\\"citiesUnlocked\\\":2", Saved(run));
        }

        /// <summary>
        /// Roadblock, restaurant and trader each give their reward once. A second tap on the trader
        /// shows its already-built dialog, and a trader the player cannot pay for shows only the
        /// show-me button.
        /// </summary>
        [Fact]
        public void RoadblockRestaurantAndTraderAreDoneOnceAndAnUnaffordableTradeIsRefused()
        {
            // Starts with 2 Common. Common goes 2 + 5 − 2 = 5 and Rare 0 + 2 + 2 = 4, matching the
            // bar labels checked at the end.
            var output = Player(0, Levels(3, "001-002-001", "001-002-002"), new Resource(Resource.Type.Common, 2)).Run(
                "tap " + MAP + "Building 001-001-003", "tap BuildRoadblockDialogRoot/buildButton",
                "tap " + MAP + "Building 001-001-002", "tap BuildRestaurantDialogRoot/claimButton",
                "tap " + MAP + "Building 001-002-001", "tap TraderDialogRoot/tradeButton",
                "tap " + MAP + "Building 001-002-001", "tap AlreadyBuiltTraderDialogRoot/closeButton",
                "tap " + MAP + "Building 001-002-002", "show", "quit");

            HostRun.InOrder(output, "ta=build_roadblock", "ta=claim_restaurant", "nr1=5, nr2=2", "ta=trader_deal", "nc=20, nr1=-2, nr2=2",
                "Show Modal: AlreadyBuiltTraderDialogRoot", "Show Modal: TraderDialogRoot", "button: TraderDialogRoot/showMeButton",
                "text: ResourceBarRoot/resourceBarPanel/Common = 5", "text: ResourceBarRoot/resourceBarPanel/Rare = 4",
                "text: ResourceBarRoot/resourceBarPanel/Coins = 20");
            // The unaffordable trader at 001-002-002 offers no trade button at all.
            Assert.DoesNotContain("button: TraderDialogRoot/tradeButton", output);
        }

        [Fact]
        public void ShowMeOpensARecommendedLevelForTheMissingResources()
        {
            // No resources are held, so the monument at 006 cannot be built and its show-me button
            // leads to a level instead.
            var output = Player(0, Levels(6)).Run("tap " + MAP + "Building 001-001-006", "tap BuildMonumentDialogRoot/showMeButton", "quit");

            // "HandleLevelSelected 001-" matches any level of the first city; which level gets
            // recommended is not fixed here.
            HostRun.InOrder(output, "Show Modal: BuildMonumentDialogRoot", "show_me {s_t=Monument, s_n=CITY01_monument_great",
                "HandleLevelSelected 001-", "Scene loaded: CityStartLevelDialogNoTiersRoot");
        }

        [Fact]
        public void AResolvedIdentityReloadsTheCity()
        {
            // Tapping the login button in the start-level dialog resolves the identity. The city
            // then loads a second time, which is why "Scene loaded: City" appears twice in the
            // expected order.
            var output = Player(0, Levels(0)).Run("tap " + MAP + "Level 001-001-001",
                "tap CityStartLevelDialogNoTiersRoot/googlePlayLoginButton/googlePlayLoginButton", "quit");

            HostRun.InOrder(output, "Scene loaded: City", "RESULT = IdentityVerifiedFirstTime", "Load City", "Scene loaded: City", "Scene loaded: ResourceBarRoot");
        }

        /// <summary>
        /// Minimal city: levels 001-001-001 to 003 with two tiers each, all paying Common; a
        /// monument at 002; a restaurant at 003 that needs the builder found on level 1's second
        /// tier; one-time rewards of 50 and 100 coins.
        /// </summary>
        private static CityModel Model(CityProgress progress, bool tiersUnlocked = true, ContentOverridesConfig overrides = null)
        {
            var config = new CityConfig();
            // Branch 1 is rooted at an empty NodePath, which IsValid reports as invalid.
            config.branchRoots.Add(new CityBranchRootConfig { branch = 1, root = new NodePath(), branchName = "main" });
            for (int level = 1; level <= 3; level++)
            {
                var node = new LevelNodeConfig { path = new NodePath(1, 1, level) };
                for (int tier = 0; tier < 2; tier++)
                {
                    var tierConfig = new LevelTierConfig();
                    tierConfig.resourceRewards.mappings.Add(new ResourceColorGroupMapping { resourceType = Resource.Type.Common, resourcesPerDroppedBubble = 1f });
                    node.tiers.Add(tierConfig);
                }
                config.levelNodes.Add(node);
            }
            // tiers[1] is the second tier; TierPath numbers tiers from 1, so this builder sits at
            // TierPath(1, 1, 1, 2), the same tier the restaurant's builder location names.
            config.levelNodes[0].tiers[1].builder = new BuilderTierConfig { type = BuildingType.Restaurant };
            // The monument shares its path with level 2; the unlock theory below shows that level
            // 3 waits for it.
            config.monuments.Add(new MonumentNodeConfig { path = new NodePath(1, 1, 2), name = "monument" });
            var restaurant = new RestaurantNodeConfig { path = new NodePath(1, 1, 3), name = "restaurant" };
            restaurant.builders.Add(new BuilderLocation { tierPath = new TierPath(1, 1, 1, 2) });
            config.restaurants.Add(restaurant);

            var balancing = new BalancingGeneralConfig();
            // One reward per tier: with no tier beaten GetPotentialOneTimeRewards gives 50 coins,
            // after one tier 100, and after both tiers none.
            balancing.oneTimeRewards.Add(new LevelTierRewards { coins = 50 });
            balancing.oneTimeRewards.Add(new LevelTierRewards { coins = 100 });
            var tutorials = new TutorialsProgress();
            if (tiersUnlocked)
            {
                tutorials.featuresUnlocked.Add(UnlockableFeatures.TIERS);
            }
            var model = new CityModel();
            model.Setup(config, progress, tutorials, balancing, new UserInventory(), overrides);
            return model;
        }

        /// <summary>
        /// Maps each (level, tiers) pair onto level 1-1-level with that many beaten tiers; a
        /// repeated level keeps its last entry.
        /// </summary>
        private static CityProgress Beaten(params (int level, int tiers)[] levels)
        {
            var progress = new CityProgress();
            foreach (var (level, tiers) in levels)
            {
                progress.levelsProgress[new NodePath(1, 1, level).ToString()] = new LevelProgress(tiers, 0);
            }
            return progress;
        }

        /// <summary>
        /// Level 1 is open from the start. Level 2 needs level 1 beaten. Level 3 needs levels 1 and
        /// 2 beaten and the monument at 002 built.
        /// </summary>
        [Theory]
        [InlineData(1, 0, false, true)]
        [InlineData(2, 0, false, false)]
        [InlineData(2, 1, false, true)]
        [InlineData(3, 2, false, false)]
        [InlineData(3, 2, true, true)]
        public void CityModel_LevelUnlocksAfterItsParentAndABuiltMonument(int level, int beatenUpTo, bool monumentBuilt, bool unlocked)
        {
            var progress = new CityProgress();
            for (int beaten = 1; beaten <= beatenUpTo; beaten++)
            {
                progress.levelsProgress[new NodePath(1, 1, beaten).ToString()] = new LevelProgress(1, 0);
            }
            if (monumentBuilt)
            {
                // Storing any BuildingProgress at the monument's path counts as the monument being
                // built.
                progress.SetBuildingProgress(new NodePath(1, 1, 2), new BuildingProgress());
            }

            Assert.Equal(unlocked, Model(progress).IsLevelUnlocked(new NodePath(1, 1, level)));
        }

        /// <summary>
        /// The current tier is one past the beaten tiers and stops at 2, the last configured tier,
        /// so two beaten tiers still give 2 but no reward. With TIERS locked, one beaten tier gives
        /// tier 2 and no reward.
        /// </summary>
        [Theory]
        [InlineData(0, true, 1, 50)]
        [InlineData(1, true, 2, 100)]
        [InlineData(2, true, 2, null)]
        [InlineData(1, false, 2, null)]
        public void CityModel_CurrentTierAndOneTimeRewardsFollowTheBeatenTiers(int tiersBeaten, bool tiersUnlocked, int currentTier, int? rewardCoins)
        {
            var model = Model(tiersBeaten == 0 ? new CityProgress() : Beaten((1, tiersBeaten)), tiersUnlocked);

            Assert.Equal(currentTier, model.GetCurrentTier(new NodePath(1, 1, 1)));
            // The null-conditional turns "no reward" into a null coin count, matching the null
            // rows.
            Assert.Equal(rewardCoins, model.GetPotentialOneTimeRewards(new NodePath(1, 1, 1))?.coins);
        }

        /// <summary>
        /// Beating only tier 1 leaves the restaurant's builder uncollected, while beating tier 2
        /// collects it.
        /// </summary>
        [Fact]
        public void CityModel_BuildersAreCollectedByBeatingTheirTier()
        {
            var restaurant = new NodePath(1, 1, 3);

            Assert.False(Model(Beaten((1, 1))).HasEnoughBuildersForBuilding(restaurant));
            Assert.True(Model(Beaten((1, 2))).HasEnoughBuildersForBuilding(restaurant));
            Assert.Equal(BuildingType.Restaurant, Model(new CityProgress()).GetUncollectedBuilderOnAnyTier(new NodePath(1, 1, 1)).type);
            // Level 2 is a monument, not a building with builders, and asking about it throws.
            Assert.Throws<UnityException>(() => Model(new CityProgress()).HasEnoughBuildersForBuilding(new NodePath(1, 1, 2)));
        }

        /// <summary>
        /// The override is keyed by the tier path string, so only tier 2 of level 1 changes; tier 1
        /// keeps the configured Common.
        /// </summary>
        [Fact]
        public void CityModel_ResourceRewardsOfATierAreReplacedByItsOverride()
        {
            var overrides = new ContentOverridesConfig();
            var rewards = new ResourceRewards();
            rewards.mappings.Add(new ResourceColorGroupMapping { resourceType = Resource.Type.Epic, resourcesPerDroppedBubble = 1f });
            rewards.mappings.Add(new ResourceColorGroupMapping { resourceType = Resource.Type.Rare, resourcesPerDroppedBubble = 0f });
            overrides.levelTierOverrides["001-001-001-2"] = new LevelTierOverrides { resourceRewards = rewards };
            var model = Model(new CityProgress(), true, overrides);

            Assert.Equal(new List<Resource.Type> { Resource.Type.Common }, model.GetResourceRewards(new TierPath(1, 1, 1, 1)));
            // The Rare mapping at 0 per dropped bubble is left out, so only Epic is returned for
            // the overridden tier.
            Assert.Equal(new List<Resource.Type> { Resource.Type.Epic }, model.GetResourceRewards(new TierPath(1, 1, 1, 2)));
        }

        /// <summary>
        /// Holding 8 Common and 1 Rare against a price of 6 Common and 2 Epic leaves 2 Epic
        /// missing.
        /// </summary>
        [Fact]
        public void ResourceCollection_AddsSubtractsAndTellsWhatIsMissing()
        {
            var held = new ResourceCollection();
            held.AddResource(new Resource(Resource.Type.Common, 5));
            held.AddResource(new Resource(Resource.Type.Common, 3));
            held.AddResource(new Resource(Resource.Type.Rare, 1));
            var price = new ResourceCollection();
            price.AddResource(new Resource(Resource.Type.Common, 6));
            price.AddResource(new Resource(Resource.Type.Epic, 2));

            Assert.Equal(8, held.GetAmountOfType(Resource.Type.Common));
            Assert.False(held.ContainsResourceCollection(price));
            ResourceCollection missing = held.GetMissingResources(price);
            Assert.Equal(0, missing.GetAmountOfType(Resource.Type.Common));
            Assert.Equal(2, missing.GetAmountOfType(Resource.Type.Epic));
            // The copy constructor gives an independent collection: subtracting from it leaves
            // held at 8 Common. Amounts can go negative, as the Epic count of −2 shows.
            var after = new ResourceCollection(held);
            after.SubtractCollection(price);
            Assert.Equal(new[] { 2, 1, -2 }, new[] { after.GetAmountOfType(Resource.Type.Common), after.GetAmountOfType(Resource.Type.Rare), after.GetAmountOfType(Resource.Type.Epic) });
            Assert.Equal(8, held.GetAmountOfType(Resource.Type.Common));
            // Subtracting a collection from itself zeroes every type, and GetResources then lists
            // nothing, so zero amounts are not kept.
            after.SubtractCollection(after);
            Assert.True(after.IsEmpty());
            Assert.Empty(after.GetResources());
        }

        /// <summary>
        /// Parts are joined with hyphens and the tier is appended; ToFormattedId drops the hyphens.
        /// Equality is by value, for == and for List.Contains alike.
        /// </summary>
        [Fact]
        public void NodePathAndTierPath_FormatAndCompareByValue()
        {
            var path = new NodePath(1, 2, 30);

            Assert.Equal("001-002-030", path.ToString());
            Assert.Equal("001-002-030-3", new TierPath(path, 3).ToString());
            Assert.Equal("0010020303", new TierPath(path, 3).ToFormattedId());
            Assert.True(path == new NodePath(1, 2, 30));
            Assert.False(path == new NodePath(1, 1, 30));
            Assert.Contains(new NodePath(1, 2, 30), new List<NodePath> { new NodePath(1, 1, 1), path });
            // A default NodePath, or a TierPath built without a tier, is not valid.
            Assert.False(new NodePath().IsValid());
            Assert.False(new TierPath(path).IsValid());
        }

        /// <summary>
        /// Capacity 10 filled over 2 hours gives 5 per hour with the fraction dropped: 1.9 hours
        /// gives 9.5, which becomes 9, and 5 hours stops at the capacity of 10.
        /// </summary>
        [Theory]
        [InlineData(0.0, 0)]
        [InlineData(1.0, 5)]
        [InlineData(1.9, 9)]
        [InlineData(5.0, 10)]
        public void FactoryResourceCalculator_FillsEvenlyUpToCapacity(double hoursSinceUse, int stored)
        {
            var tier = new FactoryUpgradeTier { capacity = 10, hoursToFill = 2f };
            // A fixed UTC instant, passed as now, keeps the result independent of the real clock.
            var now = new DateTime(2024, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            var progress = new FactoryProgress { lastTimeUsed = now.AddHours(-hoursSinceUse) };

            Assert.Equal(stored, new FactoryResourceCalculator().GetStoredResources(progress, tier, now));
        }

        [Fact]
        public void FactoryResourceCalculator_ANewFactoryStartsAThirdFull()
        {
            var tier = new FactoryUpgradeTier { capacity = 30, hoursToFill = 3f };
            var now = DateTime.UtcNow;
            // FakeLastTimeUsedForTargetFillRate backdates the last use so that 0.34 of 30 is
            // stored: 10.2, read as 10.
            var progress = new FactoryProgress { lastTimeUsed = FactoryResourceCalculator.FakeLastTimeUsedForTargetFillRate(0.34f, tier, now) };

            Assert.Equal(10, new FactoryResourceCalculator().GetStoredResources(progress, tier, now));
        }
    }
}
