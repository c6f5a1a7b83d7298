/*
 * Tests lives, coins, shops and purchases in two ways. Tests that build a HostRun run the game in
 * a child process from a seeded save, drive it with input lines and check its output and saved
 * inventory. The rest work on one game launched in this process by the ShopGame fixture, which
 * every test of the class shares and which is cleared after the last one. Those in-process tests
 * change the shared inventory and lives, so each sets the state it needs or reads it first. They
 * reach the game's commands through the binder of the first context or of the city's context.
 */
using System;
using System.IO;
using System.Linq;
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Integration;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using Host;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game as the launcher starts it in this process, cleared again when the class is done.</summary>
    public sealed class ShopGame : IDisposable
    {
        /// <summary>
        /// The first context's binder, set once by the launch in the constructor and handed to the
        /// tests through the fixture.
        /// </summary>
        public readonly ICrossContextInjectionBinder Binder;

        public ShopGame()
        {
            Binder = HostRun.LaunchInProcess("shops");
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Destroys every game object and drops the first context, so a later in-process launch
        /// starts its own.
        /// </summary>
        private static void Clear()
        {
            foreach (var go in Engine.AllGameObjects())
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
            strange.extensions.context.impl.Context.firstContext = null;
        }
    }

    /// <summary>
    /// Lives, coins, shops, in-app purchases and video ads, from the host's start; the rules run on the
    /// contexts the launcher builds in this process.
    /// </summary>
    public class ShopTests : IClassFixture<ShopGame>
    {
        private readonly ICrossContextInjectionBinder _binder;

        public ShopTests(ShopGame game)
        {
            _binder = game.Binder;
        }

        /// <summary>
        /// Commands are made by the launched game's CommandFactory, so they work on that game's
        /// bindings, such as the UserDataModel that Inventory reads.
        /// </summary>
        private T Get<T>()
        {
            return _binder.GetInstance<CommandFactory>().Get<T>();
        }

        private UserInventory Inventory => _binder.GetInstance<UserDataModel>().inventory;

        /// <summary>
        /// Overwrites the shared lives model in place and moves the next increment a day ahead, so
        /// no timer adds a life during the test. The model returned is the live one, so later
        /// changes can be seen through it.
        /// </summary>
        private LivesModel Lives(int lives, bool extended)
        {
            var model = Inventory.livesModel;
            model.lives = lives;
            model.hasBoughtExtendedLives = extended;
            model.nextIncrementTime = DateTime.UtcNow.AddDays(1);
            return model;
        }

        private static void Tap(string path)
        {
            // Finds the active button with a matching hierarchy path and invokes its click
            // handlers. It then runs the engine until idle, so scene loads and commands started by
            // the click finish before the test goes on. First throws if no such button exists.
            UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().First(b => b.isActiveAndEnabled && Program.PathOf(b.transform) == path).onClick.Invoke();
            Engine.RunUntilIdle();
        }

        private static T City<T>()
        {
            // Commands that need city bindings are made from the context of the
            // CityContextBootstrap in the scene rather than from the first context.
            return UnityEngine.Object.FindObjectOfType<CityContextBootstrap>().context.injectionBinder.GetInstance<CommandFactory>().Get<T>();
        }

        /// <summary>The first city's progress of a player who has beaten its first two levels.</summary>
        private const string TwoLevelsBeaten = "\\\"1\\\": {\\\"levelsProgress\\\": {\\\"001-001-001\\\": {\\\"highestBeatenTier\\\": 1}, "
            + "\\\"001-001-002\\\": {\\\"highestBeatenTier\\\": 1}}, \\\"buildingsProgress\\\": {}, \\\"gatheredResources\\\": {\\\"resources\\\": []}}";

        /// <summary>
        /// Seeds a child-process player with user id u1. The player gets the given coins and lives,
        /// a next-life time far ahead so no life comes back during the run, city 1 current and
        /// unlocked, the fireball feature unlocked and no tutorials completed. Each bucket value is
        /// JSON inside a JSON string, so cityProgresses is spliced in as given and must arrive
        /// already escaped, as TwoLevelsBeaten is.
        /// </summary>
        private static HostRun Player(int coins, int lives, string cityProgresses = "")
        {
            var run = new HostRun();
            string sbs = Path.Combine(run.SaveFolder, "sbs");
            Directory.CreateDirectory(sbs);
            File.WriteAllText(Path.Combine(sbs, "user.json"), "{\"user_id\": \"u1\"}");
            File.WriteAllText(Path.Combine(sbs, "bucket_user_inventory.json"), "{\"u1\": \"{\\\"coins\\\": " + coins
                + ", \\\"livesModel\\\": {\\\"lives\\\": " + lives + ", \\\"nextIncrementTime\\\": \\\"01/01/2100 00:00:00\\\"}}\"}");
            File.WriteAllText(Path.Combine(sbs, "bucket_user_progress.json"), "{\"u1\": \"{\\\"worldProgress\\\": {\\\"currentCity\\\": 1, "
                + "\\\"citiesUnlocked\\\": 1, \\\"highestSeenCity\\\": 1}, \\\"tutorialsProgress\\\": {\\\"featuresUnlocked\\\": [\\\"FIREBALL_BOOST\\\"], "
                + "\\\"tutorialsCompleted\\\": []}, \\\"cityProgresses\\\": {" + cityProgresses + "}}\"}");
            return run;
        }

        private static string SavedInventory(HostRun run)
        {
            return File.ReadAllText(Path.Combine(run.SaveFolder, "user_data", "user_inventory.json"));
        }

        /// <summary>
        /// Taps the first level and its play button with no lives left, which brings up the
        /// out-of-lives dialog, then prints what is on screen; Then appends the steps that follow.
        /// </summary>
        private static readonly string[] OutOfLivesAtTheFirstLevel = { "tap City/cityEngine/Map/Level 001-001-001", "tap CityStartLevelDialogNoTiersRoot/playButton", "show" };

        private static string[] Then(params string[] lines)
        {
            return OutOfLivesAtTheFirstLevel.Concat(lines).ToArray();
        }

        [Fact]
        public void OutOfLivesAtTheLevelStartTheRefillWithCoinsFillsTheLivesAndTheLevelStarts()
        {
            var run = Player(500, 0);
            // With 500 coins and a refill price of 90, 410 coins are saved. Lives refill to the
            // maximum of 3, and starting the level uses one, leaving 2.
            var output = run.Run(Then("tap OutOfLivesRoot/refillLivesButton", "wait 3", "tap CityStartLevelDialogNoTiersRoot/playButton", "quit"));

            HostRun.InOrder(output, "Scene loaded: OutOfLivesRoot", "button: OutOfLivesRoot/refillLivesButton", "refillPriceLabel = 90",
                "step=Bought", "Scene loaded: LivesRefilledRoot", "Scene loaded: CityStartLevelDialogNoTiersRoot",
                "> tap CityStartLevelDialogNoTiersRoot/playButton", "Gameplay start");
            Assert.Contains("\\\"coins\\\":410,\\\"livesModel\\\":{\\\"lives\\\":2,", SavedInventory(run));
            // This player's save has no beaten levels, and no video button is offered; the video
            // test below seeds TwoLevelsBeaten and finds one.
            Assert.DoesNotContain("watchVideoButton", output);
        }

        [Fact]
        public void TheCoinShopOpensWithItsTabsAndAShortfallOpensTheSuggestedPacks()
        {
            // With 20 coins the boost is too dear, so buying it reports NotEnoughCoins and opens
            // the suggested packs. The message asks for 60 more, matching the price of 80 seen in
            // the next test.
            var output = Player(20, 3).Run("tap City/cityRoot/shopButton", "show", "tap TabbedShopRoot/tabs/boostShopTabButton",
                "tap TabbedShopRoot/boostShopTab/contentPanel/elementPrefab(Clone)/buyButton",
                "tap BoostShopDialogRoot/shopItemPrefab(Clone)/button", "show", "quit");

            HostRun.InOrder(output, "Scene loaded: TabbedShopRoot", "button: TabbedShopRoot/tabs/boostShopTabButton", "priceLabel = $0.99",
                "Scene loaded: BoostShopDialogRoot", "step=NotEnoughCoins", "Scene loaded: CoinsShopSuggestedItemsRoot",
                "CoinsShopSuggestedItemsRoot/coinShopTab/buyCoinsButton/coinsLabel = 20", "You need 60 more coins",
                "elementPrefab(Clone)/coinsLabel = 100", "elementPrefab(Clone)/coinsLabel = 550");
        }

        [Fact]
        public void ABoostBoughtWithCoinsIsAddedAndSaved()
        {
            var run = Player(100, 3);
            var output = run.Run("tap City/cityRoot/shopButton", "tap TabbedShopRoot/tabs/boostShopTabButton",
                "tap TabbedShopRoot/boostShopTab/contentPanel/elementPrefab(Clone)/buyButton",
                "tap BoostShopDialogRoot/shopItemPrefab(Clone)/button", "wait 3", "show", "quit");

            HostRun.InOrder(output, "Scene loaded: BoostShopDialogRoot", "step=Bought", "Scene loaded: PurchaseSuccessfulRoot", "> show");
            // Only the output after the last show is searched, so the boost dialog must be closed
            // at the end, not just at some earlier point.
            Assert.DoesNotContain("button: BoostShopDialogRoot", output.Substring(output.LastIndexOf("> show")));
            // 100 coins minus the boost price of 80 leaves 20, and one Fireball is added.
            Assert.Contains("\\\"coins\\\":20,", SavedInventory(run));
            Assert.Contains("\\\"Fireball\\\":1", SavedInventory(run));
        }

        [Fact]
        public void AStorePurchaseIsUnpaidAndEndsInTheFailureDialog()
        {
            // A default player on a fresh save; the purchase is not marked as paid in this run,
            // the store declines it and the failure dialog opens.
            var output = new HostRun().Run("tap City/cityRoot/shopButton",
                "tap TabbedShopRoot/coinShopTab/contentPanel/elementPrefab(Clone)/buyButton", "show", "quit");

            HostRun.InOrder(output, "Billing: initialised with 4 products", "BuyProduct net.example.game.coins_small",
                "purchase failed: PaymentDeclined", "Scene loaded: PurchaseFailedRoot", "button: PurchaseFailedRoot/dismissButton",
                "priceLabel = $0.99");
        }

        [Fact]
        public void APaidPurchaseIsValidatedCreditedAndSaved()
        {
            // Reads the in-process game's coins first, since earlier tests of the class may have
            // changed them; only the gain of 100 is asserted.
            int coins = Inventory.coins;
            // Marks the next store purchase as paid, then opens the coin shop through the city's
            // command and runs the engine so the shop appears.
            StubStore.PayNextPurchase();
            City<ShowCoinsShopCommand>().ExecuteAsync(new PaymentFlowTrackingData(new HardCurrencyFlowTrackingData("shop", "city", false)));
            Engine.RunUntilIdle();
            Tap("TabbedShopRoot/coinShopTab/contentPanel/elementPrefab(Clone)/buyButton");
            // The first coin pack credits 100, and the shop's coin label shows the new total in
            // the current language's number format.
            Assert.Equal(alsanor.spiritbubbles.L.FormatNumber(coins + 100),
                SceneRoot.GetInstance<TabbedShopRoot>().coinShopTab.buyCoinsButton.coinsLabel.GetComponent<TMPro.TextMeshProUGUI>().text);
            Tap("TabbedShopRoot/dismissButton");

            // Loading the file into a new model shows the credit was saved, not only held in
            // memory; no failure dialog may be open.
            var saved = new UserDataModel();
            _binder.GetInstance<LocalUserDataService>().Load(saved);
            Assert.Equal(coins + 100, Inventory.coins);
            Assert.Equal(coins + 100, saved.inventory.coins);
            Assert.False(SceneRoot.GetInstance<PurchaseFailedRoot>());
        }

        [Fact]
        public void OutOfLivesAtTheLevelStartAWatchedVideoAdGivesALifeAndTheLevelStarts()
        {
            var output = Player(0, 0, TwoLevelsBeaten).Run(Then("tap OutOfLivesRoot/watchVideoPanel/watchVideoButton", "wait 3",
                "tap CityStartLevelDialogNoTiersRoot/playButton", "quit"));

            HostRun.InOrder(output, "Scene loaded: OutOfLivesRoot", "button: OutOfLivesRoot/watchVideoPanel/watchVideoButton", "Fyber: video finished",
                "user_action=completed, nlive=1", "Scene loaded: VideoAdSuccessfulRoot", "Scene loaded: CityStartLevelDialogNoTiersRoot",
                "> tap CityStartLevelDialogNoTiersRoot/playButton", "Gameplay start");
        }

        [Fact]
        public void SpentLivesComeBackOnePerIntervalFromTheFirstSpend()
        {
            // Starting from 3 lives with spends at t and at t+100 s, the next life is due at
            // t+300, timed from the first spend, not the second.
            var lives = Lives(3, false);
            var start = new DateTime(2030, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            Get<UseLiveCommand>().Execute(start);
            Get<UseLiveCommand>().Execute(start.AddSeconds(100));
            Assert.Equal(start.AddSeconds(300), lives.nextIncrementTime);

            // The per-second signal is sent with chosen times. At 299 s nothing comes back; at 301
            // s one life returns and the next is due at 600 s; a jump to 5000 s refills to the
            // maximum of 3 in one tick.
            var timer = _binder.GetInstance<ITimerServiceEngine>().perSecondUpdateSignal;
            timer.Dispatch(start.AddSeconds(299));
            Assert.Equal(1, lives.lives);
            timer.Dispatch(start.AddSeconds(301));
            Assert.Equal(2, lives.lives);
            Assert.Equal(start.AddSeconds(600), lives.nextIncrementTime);
            timer.Dispatch(start.AddSeconds(5000));
            Assert.Equal(3, lives.lives);
        }

        [Theory]
        [InlineData(false, 3)]
        [InlineData(true, 5)]
        public void AddedLivesStopAtTheMaximumThatExtendedLivesRaise(bool extended, int maximum)
        {
            var lives = Lives(0, extended);
            // Seven adds from 0 lives stop at 3, or at 5 when extended lives were bought.
            for (int i = 0; i < 7; i++)
            {
                Get<AddLiveCommand>().Execute(DateTime.UtcNow);
            }
            Assert.Equal(maximum, lives.lives);
        }

        [Theory]
        [InlineData("coins_medium", 600, 1, false)]
        [InlineData("extended_lives", 0, 5, true)]
        public void APaidProductIsCreditedAsItsCoinsOrAsExtendedLivesAndSaved(string product, int coins, int lives, bool extended)
        {
            Lives(1, false);
            int before = Inventory.coins;

            // Reports the product as bought straight to the payment listener. coins_medium adds
            // 600 coins and leaves the 1 life, while extended_lives adds no coins and sets 5 lives
            // with the extended flag.
            _binder.GetInstance<PaymentServiceListener>().OnBuyProductWasSuccessful(PlatformProductsFormatter.Format(product));

            var saved = new UserDataModel();
            _binder.GetInstance<LocalUserDataService>().Load(saved);
            // The in-memory inventory and the inventory reloaded from the save must agree.
            foreach (var inventory in new[] { Inventory, saved.inventory })
            {
                Assert.Equal(before + coins, inventory.coins);
                Assert.Equal(lives, inventory.livesModel.lives);
                Assert.Equal(extended, inventory.livesModel.hasBoughtExtendedLives);
            }
        }
    }
}
