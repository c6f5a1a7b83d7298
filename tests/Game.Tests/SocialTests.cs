/*
 * Tests Facebook friends, social identity login, achievements and notifications in two ways. Some
 * run the game in a child process through HostRun, with social and server files seeded in its save
 * folder, and check its printed output. Others call the services in this process after StartPlayer
 * has pointed the shared engine at a fresh save folder and authenticated, and each of these logs
 * out at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using Alsanor.Services;
using Alsanor.Services.Identity;
using Facebook.Unity;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Facebook, social identity, achievements, support and notifications.
    /// </summary>
    public class SocialTests
    {
        [Fact]
        public void NotificationsAreScheduledOnPauseAndClearedOnResume()
        {
            // Pausing schedules local notifications, one of them carrying the city text, and
            // resuming clears 3 of them.
            var output = new HostRun().Run("pause", "resume", "quit");

            HostRun.InOrder(output,
                "> pause",
                "Local notification scheduled in",
                "The city misses you!",
                "> resume",
                "Local notifications cleared: 3");
        }

        private const string StartLevelDialog = "CityStartLevelDialogNoTiersRoot/";

        [Fact]
        public void FacebookLoginInTheStartLevelDialogShowsTheFriendsAndLogoutHidesThem()
        {
            var run = new HostRun();
            Directory.CreateDirectory(Path.Combine(run.SaveFolder, "sbs"));
            // Seeds a Facebook account with one friend, links friend id 2 to server user u2, and
            // gives u2 a highscore of 1200 on the first level, so the dialog lists that friend's
            // score after login.
            File.WriteAllText(Path.Combine(run.SaveFolder, "social.json"),
                "{\"facebook\":{\"id\":\"1\",\"first_name\":\"Player\",\"friends\":[{\"id\":\"2\",\"first_name\":\"Anna\"}]}}");
            File.WriteAllText(Path.Combine(run.SaveFolder, "sbs", "identity_links.json"), "{\"facebook/2\":\"u2\"}");
            File.WriteAllText(Path.Combine(run.SaveFolder, "sbs", "bucket_user_progress.json"),
                "{\"u2\":\"{\\\"cityProgresses\\\":{\\\"1\\\":{\\\"levelsProgress\\\":{\\\"001-001-001\\\":{\\\"highscore\\\":1200}}}}}\"}");

            var output = run.Run("tap City/cityEngine/Map/Level 001-001-001", "tap " + StartLevelDialog + "facebookPanel/loggedOutPanel/button",
                "show", "tap " + StartLevelDialog + "facebookPanel/loggedInPanel/button", "show", "quit");

            // The score shows as 1,200, with the thousands separator of the default English
            // format.
            HostRun.InOrder(output, "Facebook: logged in as 1", "button: " + StartLevelDialog + "facebookPanel/loggedInPanel/button",
                "friendItemPrefab(Clone)/nameLabel = Anna", "friendItemPrefab(Clone)/scoreLabel = 1,200", "Facebook: logged out",
                "button: " + StartLevelDialog + "facebookPanel/loggedOutPanel/button");
            // Only the output after the last show is checked, so the logged-in panel must be gone
            // after logout; no error overlay may appear at any point.
            Assert.DoesNotContain("loggedInPanel", output.Substring(output.LastIndexOf("> show")));
            Assert.DoesNotContain("ErrorOverlay", output);
        }

        [Fact]
        public void TheGooglePlayButtonOfTheStartLevelDialogSignsIn()
        {
            // After sign-in through the dialog's Google Play button, the last show no longer lists
            // that button.
            var output = new HostRun().Run("tap City/cityEngine/Map/Level 001-001-001",
                "tap " + StartLevelDialog + "googlePlayLoginButton/googlePlayLoginButton", "show", "quit");

            HostRun.InOrder(output, "Scene loaded: CityStartLevelDialogNoTiersRoot", "> tap " + StartLevelDialog + "googlePlayLoginButton",
                "Google Play Games: signed in as g1", "STATE = LoggedIn", "> show");
            Assert.DoesNotContain("googlePlayLoginButton", output.Substring(output.LastIndexOf("> show")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ALevelAchievementIsReportedOnlyWhileSignedIn(bool signedIn)
        {
            // Beats level 1 of branch 1 through the debug options. When the player first signs in
            // with the speech screen's button, the achievement is reported at 100; otherwise it is
            // not reported.
            var lines = new List<string> { "tap City/cityRoot/debugOptionsButton", "type DebugOptionsRoot/beatLevelsBranchField 1",
                "type DebugOptionsRoot/beatLevelsFromField 1", "type DebugOptionsRoot/beatLevelsToField 1",
                "tap DebugOptionsRoot/beatLevelsButtons0", "quit" };
            if (signedIn)
            {
                lines.Insert(0, "tap CharacterSpeechFullScreenRoot/googlePlayLoginButton/googlePlayLoginButton");
            }

            var output = new HostRun().Run(lines.ToArray());

            HostRun.InOrder(output, "> tap DebugOptionsRoot/beatLevelsButtons0", "Scene loaded: City");
            Assert.Equal(signedIn, output.Contains("Social: achievement CgkIp9ydgucOEAIQBg at 100"));
        }

        /// <summary>A player on a fresh save folder, authenticated with the server stand-in.</summary>
        private static void StartPlayer(string socialJson = null)
        {
            // Each call uses its own new folder, and social.json, when given, is written there
            // before Configure so the login finds that account; authentication then gives the
            // session a user.
            string save = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(save);
            if (socialJson != null)
            {
                File.WriteAllText(Path.Combine(save, "social.json"), socialJson);
            }
            Engine.Configure(AppContext.BaseDirectory, save);
            SBS.Authentication.AuthenticateAsync("secret");
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void GooglePlayLoginSettlesAConflictByTakingTheAccountsUser(bool accountOfOtherUser, bool switchesUser)
        {
            StartPlayer();
            string firstUser = SBS.Authentication.GetUserContext().user_id;
            // In the conflict case, the Google Play account g1 is linked to another user before
            // login. Login then switches the session to that user; otherwise the first user stays.
            if (accountOfOtherUser)
            {
                SBS.IdentityServiceIntegration.Link(new Passport { ProviderId = "googleplay", UserId = "g1" }, "other-user");
            }
            var service = new GameObject("identity").AddComponent<SocialIdentityService>();
            service.Initialize();
            // Counts ConflictResolutionComplete calls, since login must complete it exactly once
            // in both cases.
            int completions = 0;
            service.ConflictResolutionComplete.AddListener(() => completions++);

            service.Login();
            // Login does not finish at once: it stays LoggingIn until the engine runs.
            Assert.Equal(LoginState.LoggingIn, service.LoginState);
            Engine.RunUntilIdle();

            Assert.Equal(1, completions);
            Assert.Equal(LoginState.LoggedIn, service.LoginState);
            Assert.True(service.ShouldTrySyncUserData);
            Assert.Equal(switchesUser ? "other-user" : firstUser, SBS.Authentication.GetUserContext().user_id);
            service.Logout();
        }

        [Fact]
        public void GooglePlayLoginWithAnotherUnlinkedAccountSwitchesToANewUserAndSyncsIt()
        {
            StartPlayer();
            string firstUser = SBS.Authentication.GetUserContext().user_id;
            var service = new GameObject("identity").AddComponent<SocialIdentityService>();
            service.Initialize();
            // A first login and logout, after which social.json names another Google Play account,
            // g2, that no user is linked to. Logging in again must move the session to a new user
            // and ask for a data sync.
            service.Login();
            Engine.RunUntilIdle();
            service.Logout();
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "social.json"), "{\"googlePlay\":{\"id\":\"g2\",\"name\":\"Player\"}}");

            service.Login();
            Engine.RunUntilIdle();

            Assert.Equal(LoginState.LoggedIn, service.LoginState);
            Assert.True(service.ShouldTrySyncUserData);
            Assert.NotEqual(firstUser, SBS.Authentication.GetUserContext().user_id);
            service.Logout();
        }

        private static IInjectionBinder FacebookBindings()
        {
            // Builds an injection binder by hand, outside any context. It holds the Facebook and
            // image cache services on one object, a CommandFactory and a coroutine runner, and the
            // binder itself bound as IInjectionBinder.
            var binder = new InjectionBinder();
            var services = new GameObject("services");
            var facebookService = services.AddComponent<FacebookService>();
            facebookService.Initialize();
            var imageCache = services.AddComponent<ImageCacheService>();
            imageCache.Initialize();
            binder.Bind<IInjectionBinder>().ToValue(binder);
            binder.Bind<alsanor.spiritbubbles.foundation.CommandFactory>().ToSingleton();
            binder.Bind<alsanor.spiritbubbles.foundation.CoroutineRunner>().ToValue(services.AddComponent<alsanor.spiritbubbles.foundation.CoroutineRunner>());
            binder.Bind<FacebookModel>().ToSingleton();
            binder.Bind<IFacebookService>().ToValue(facebookService);
            binder.Bind<IImageCacheService>().ToValue(imageCache);
            return binder;
        }

        private const string TwoFriends =
            "{\"facebook\":{\"id\":\"1\",\"first_name\":\"Player\",\"friends\":[{\"id\":\"2\",\"first_name\":\"Anna\"},{\"id\":\"3\",\"first_name\":\"Ben\"}]}}";

        [Fact]
        public void FriendsLoadedOverTheDeviceCacheAreNotDuplicated()
        {
            StartPlayer(TwoFriends);
            // Logs in with the two-friend account, then acts out two launches. Each launch loads
            // the device cache into the same model, loads the user data over it and saves the
            // cache. The friend list must end as Anna and Ben once each, not four entries.
            FB.LogInWithReadPermissions(new List<string>(), result => { });
            IInjectionBinder binder = FacebookBindings();
            var model = binder.GetInstance<FacebookModel>();
            var factory = binder.GetInstance<alsanor.spiritbubbles.foundation.CommandFactory>();

            for (int launch = 0; launch < 2; launch++)
            {
                var cache = new FacebookDataCache();
                cache.Load(model);
                factory.Get<FacebookLoadUserDataCommand>().ExecuteAsync();
                Engine.RunUntilIdle();
                cache.Save(model);
            }

            Assert.Equal(new[] { "Anna", "Ben" }, model.friendDataList.ConvertAll(f => f.Name));
            FB.LogOut();
        }

        [Fact]
        public void AFriendsPictureIsCachedUnderTheKeyItsListItemReads()
        {
            StartPlayer(TwoFriends);
            FB.LogInWithReadPermissions(new List<string>(), result => { });
            IInjectionBinder binder = FacebookBindings();
            var imageCache = binder.GetInstance<IImageCacheService>();
            // Builds a list item by hand with picture, name and score parts wired to the same
            // image cache the command uses; setting it up for friend 3 makes it read that friend's
            // picture.
            var item = new GameObject("item").AddComponent<FacebookScoreListItem>();
            item.profilePicture = new GameObject("picture", typeof(Image)).AddComponent<FacebookProfilePicture>();
            item.nameLabel = new GameObject("name").AddComponent<TMPro.TextMeshProUGUI>();
            item.scoreLabel = new GameObject("score").AddComponent<TMPro.TextMeshProUGUI>();
            item.profilePicture.Configure(imageCache);
            item.SetupFromUserData(new FacebookUserData("3", "Ben"), 1200, false);

            // Loading friend 3's picture stores it under fb3, the key the item reads. The item's
            // image then shows that same sprite, whose texture is 128 pixels wide.
            binder.GetInstance<alsanor.spiritbubbles.foundation.CommandFactory>().Get<FacebookLoadProfilePictureCommand>().ExecuteAsync("3");
            Engine.RunUntilIdle();

            Assert.True(imageCache.HasSprite("fb3"));
            Assert.Same(imageCache.GetSprite("fb3"), item.profilePicture.GetComponent<Image>().sprite);
            Assert.Equal(128, item.profilePicture.GetComponent<Image>().sprite.texture.width);
            FB.LogOut();
        }
    }
}
