/*
 * Checks the Application scene two ways. HostRun runs take scripted commands such as tap, show,
 * pause and quit, and their output must hold the expected lines in the listed order. The other
 * tests work in process through the launched context's binder. That binder is static, so those
 * tests share one context and whatever bindings, models and overlay state earlier tests leave
 * behind. After dispatching signals or invoking clicks the tests call Engine.RunUntilIdle before
 * asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsanor.Services.ErrorAnalytics;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using Host;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Application scene as the host starts it: scene switching, errors, audio, analytics, and
    /// the injection, dialog and input rules they rest on (in-process rules run on the context the launcher built).
    /// </summary>
    public class ApplicationTests
    {
        /// <summary>
        /// Built once, when the class is first used, so the launch happens a single time; the
        /// ModalDialogModel singleton bound in the dialog test stays bound afterwards.
        /// </summary>
        private static readonly ICrossContextInjectionBinder Binder = Start();

        private static ICrossContextInjectionBinder Start()
        {
            return HostRun.LaunchInProcess("app");
        }

        private static List<string> CaptureLog(Action action)
        {
            var lines = new List<string>();
            // Only the message text is kept; the stack trace and log type are dropped.
            Application.LogCallback capture = (condition, stackTrace, type) => lines.Add(condition);
            Application.logMessageReceived += capture;
            try
            {
                action();
            }
            finally
            {
                // Unsubscribed in finally so a throwing action does not leave the handler
                // collecting messages during later tests.
                Application.logMessageReceived -= capture;
            }
            return lines;
        }

        [Fact]
        public void TheWorldButtonReplacesTheCityWithTheWorldHub()
        {
            var output = new HostRun().Run("tap City/cityRoot/worldButton", "show", "quit");

            HostRun.InOrder(output, "Load City", "Scene loaded: City", "> tap City/cityRoot/worldButton", "Load WorldHub",
                "Scene loaded: WorldHub", "scenes: WorldHub");
        }

        [Fact]
        public void AnErrorOpensTheOverlayAndDismissRestartsTheApplication()
        {
            var run = new HostRun();
            // WriteAllText does not create folders, so the save folder is made first. Its funnel
            // steps entry is not valid JSON, so start-up must hit a JsonException and show the
            // ErrorOverlay before Application loads.
            Directory.CreateDirectory(run.SaveFolder);
            File.WriteAllText(Path.Combine(run.SaveFolder, "PlayerPrefs.json"), "{\"FUNNEL_STEPS_PERSISTENCE_KEY\":\"not json\"}");

            // Dismiss must reset and reload Application. The debug button then raises a
            // FormatException, and continue closes that overlay without a reset, leaving the debug
            // options dialog up.
            var output = run.Run("tap ErrorOverlay/dismissButton", "tap City/cityRoot/debugOptionsButton", "tap DebugOptionsRoot/beatLevelsButtons0",
                "tap ErrorOverlay/continueButton", "show", "quit");

            HostRun.InOrder(output, "[Exception] JsonException", "Scene loaded: ErrorOverlay", "Scene loaded: Application",
                "> tap ErrorOverlay/dismissButton", "ApplicationController::Reset", "Scene loaded: Application",
                "> tap DebugOptionsRoot/beatLevelsButtons0", "[Exception] FormatException", "Scene loaded: ErrorOverlay",
                "> tap ErrorOverlay/continueButton", "> show", "button: DebugOptionsRoot/closeButton", "> quit");
            // Searching from the last show checks only the final screen, which must list no
            // ErrorOverlay button.
            Assert.DoesNotContain("button: ErrorOverlay", output.Substring(output.LastIndexOf("> show")));
        }

        [Fact]
        public void MusicTurnedOffInTheSettingsDialogStaysOffAfterARestart()
        {
            var run = new HostRun();
            var prefs = Path.Combine(run.SaveFolder, "PlayerPrefs.json");

            var output = run.Run("tap City/cityRoot/settingsButton", "tap SettingsDialogRoot/musicToggle", "tap SettingsDialogRoot/supportButton",
                "tap SettingsDialogRoot/closeButton", "quit");
            HostRun.InOrder(output, "Scene loaded: SettingsDialogRoot", "> tap SettingsDialogRoot/supportButton", "Helpshift: FAQs");
            Assert.Contains("\"AUDIO_LEVEL_PERSISTENCE_Music\":0", File.ReadAllText(prefs));
            // The first run has no show, so the "> show" that InOrder finds belongs to this second
            // run, which must load the music setting the first one saved.
            output += run.Run("tap City/cityRoot/settingsButton", "show", "quit");

            HostRun.InOrder(output, "> show", "toggle: SettingsDialogRoot/musicToggle = off", "toggle: SettingsDialogRoot/sfxToggle = on");
            Assert.DoesNotContain("Audio Group State not found", output);
        }

        [Fact]
        public void SessionCallsCarryTheApplicationsGlobalParametersAndFunnelStepsGoOutOnce()
        {
            var run = new HostRun();
            var output = run.Run("tap CharacterSpeechFullScreenRoot/continueButton", "pause", "resume", "quit");

            // Pause must send a session call carrying duration and the global parameters hac,
            // lives, max_lvs and game_lng; resume must send a pgr call that again carries hac.
            HostRun.InOrder(output, "Tracking: funnel {step_number=1000, step_description=loading_0", "step_description=pockets_greetings_continue",
                "> pause", "Tracking: send {duration=", "hac=0, lives=3, max_lvs=3", "game_lng=", "> resume", "Tracking: pgr {", "hac=0");
            // A further run on the same HostRun must send no funnel step, so steps already sent
            // are not sent again.
            Assert.DoesNotContain("Tracking: funnel", run.Run("quit"));
        }

        [Fact]
        public void CrossContextBindingsReachAChildContextAndTheOthersStayInTheirOwn()
        {
            var applicationBinder = Binder;
            var child = new GameObject("child").AddComponent<alsanor.spiritbubbles.foundation.ContextView>();
            var childBinder = new alsanor.spiritbubbles.listofscreens.ListOfScreensContext(child).injectionBinder;

            // The child context's binder must give the very ApplicationSignals and IAudioEngine
            // instances the application's binder gives. IBlockInputEngine resolves in the
            // application's binder but must throw in the child's.
            Assert.Same(applicationBinder.GetInstance<ApplicationSignals>(), childBinder.GetInstance<ApplicationSignals>());
            Assert.Same(applicationBinder.GetInstance<IAudioEngine>(), childBinder.GetInstance<IAudioEngine>());
            Assert.NotNull(applicationBinder.GetInstance<IBlockInputEngine>());
            Assert.ThrowsAny<Exception>(() => childBinder.GetInstance<IBlockInputEngine>());
            UnityEngine.Object.Destroy(child.gameObject);
        }

        [Fact]
        public void SingletonsAreSharedValuesAreInjectedOnceAndCommandsAreNewAndInjectedEachTime()
        {
            var factory = Binder.GetInstance<CommandFactory>();

            // A singleton gives the same object on each request. ConfigService must be the exact
            // object the scene's ApplicationServicesHolder holds. Each command Get gives a new
            // one.
            Assert.Same(Binder.GetInstance<ApplicationTrackingParameterProvider>(), Binder.GetInstance<ApplicationTrackingParameterProvider>());
            Assert.Same(UnityEngine.Object.FindObjectOfType<ApplicationServicesHolder>().ConfigService, Binder.GetInstance<ConfigService>());
            Assert.NotSame(factory.Get<PlaySoundCommand>(), factory.Get<PlaySoundCommand>());
        }

        [Fact]
        public void ASwitchRequestDuringASwitchIsDroppedWithItsWarning()
        {
            var signals = Binder.GetInstance<ApplicationSignals>();
            var contextModel = Binder.GetInstance<ContextModel>();
            // Invalidating the context and then finishing a City load puts the shared context
            // model in a known state, whatever earlier tests left.
            contextModel.InvalidateCurrentContext();
            signals.contextFinishedLoading.Dispatch("City");

            // Both signals go out before RunUntilIdle, so the City request arrives while the
            // WorldHub switch is pending and must be dropped with its warning. Only messages
            // logged during the two dispatches are captured.
            var log = CaptureLog(() =>
            {
                signals.loadWorldHubSignal.Dispatch();
                signals.loadCitySignal.Dispatch(null);
            });
            Engine.RunUntilIdle();

            HostRun.InOrder(string.Join("\n", log), "Load WorldHub", "Trying to load City with invalid context");
        }

        [Fact]
        public void DialogsStackUpwardsAndTheOneBelowIsSuspendedUntilTheTopOneCloses()
        {
            // Bound as a singleton so the model fetched below is the one the dialog commands use.
            // Bind replaces any earlier binding of the type, and the binder is shared, so later
            // tests keep it.
            Binder.Bind<ModalDialogModel>().ToSingleton();
            var contextModel = Binder.GetInstance<ContextModel>();
            contextModel.InvalidateCurrentContext();
            contextModel.HandleContextFinishedLoading("Test");
            var factory = Binder.GetInstance<CommandFactory>();
            var model = Binder.GetInstance<ModalDialogModel>();
            PurchaseFailedRoot bottom = null;
            PurchaseFailedRoot top = null;

            factory.Get<ShowModalDialogCommand<PurchaseFailedRoot>>().ExecuteAsync(root => bottom = root);
            Engine.RunUntilIdle();
            // RunUntilIdle between the commands puts the first dialog on the stack before the
            // second is shown.
            factory.Get<ShowModalDialogCommand<PurchaseFailedRoot>>().ExecuteAsync(root => top = root);
            Engine.RunUntilIdle();

            // Indices follow show order, and the top canvas sorts at the offset plus its index 1,
            // above the bottom one.
            Assert.Equal(new[] { 0, 1 }, model.dialogStack.ConvertAll(item => item.zIndex));
            Assert.Equal(ModalSceneRoot.CANVAS_Z_INDEX_OFFSET + 1, top.canvas.sortingOrder);
            Assert.False(bottom.canvasGroup.interactable);
            Assert.True(model.backgroundRoot.background.activeSelf);

            // onClick.Invoke calls the listeners directly, skipping the active and interactable
            // checks that a pointer click goes through.
            top.dismissButton.onClick.Invoke();
            Engine.RunUntilIdle();
            // Compared with == rather than Assert.Null so Unity's equality applies, which treats a
            // destroyed object as null.
            Assert.True(top == null);
            Assert.True(bottom.canvasGroup.interactable);

            bottom.dismissButton.onClick.Invoke();
            Engine.RunUntilIdle();
            Assert.Empty(model.dialogStack);
            Assert.False(model.backgroundRoot.background.activeSelf);
        }

        [Fact]
        public void InputStaysBlockedUntilEveryTokenIsReleased()
        {
            var engine = Binder.GetInstance<IBlockInputEngine>();
            // The locked check spans every engine, so the state before the test is recorded and
            // compared at the end instead of expecting false.
            bool lockedElsewhere = BlockInputEngine.IsAnyBlockInputEngineLocked();
            var first = engine.LockInput("first");
            var second = engine.LockInput("second");

            engine.UnlockInput(first);
            Assert.True(BlockInputEngine.IsAnyBlockInputEngineLocked());
            // Releasing a token that was already released must only log a warning.
            var log = CaptureLog(() => engine.UnlockInput(first));
            Assert.Contains(log, line => line.Contains("Unlocking input that is not locked here"));

            engine.UnlockInput(second);
            Assert.Equal(lockedElsewhere, BlockInputEngine.IsAnyBlockInputEngineLocked());
        }

        [Theory]
        [InlineData("allowedErrorClasses", "IOException", true)]
        [InlineData("allowedErrorMessages", "disk full", true)]
        [InlineData("allowedSubstringsInStacktrace", "ApplicationTests", true)]
        [InlineData("allowedErrorClasses", "NullReferenceException", false)]
        public void AWhitelistedErrorLeavesABreadcrumbAndOthersOpenTheOverlay(string list, string entry, bool whitelisted)
        {
            // An overlay left open by an earlier case is closed first, so the overlay check below
            // sees only this error's result.
            if (ErrorOverlay.Instance)
            {
                ErrorOverlay.Instance.continueButton.onClick.Invoke();
                Engine.RunUntilIdle();
            }
            // Each row adds one entry to the named list of the live whitelist config through
            // reflection. The entry matches the exception's class, its message, or text in its
            // stack trace, which names this class because the throw happens here. The
            // NullReferenceException row matches nothing, so that error is not whitelisted.
            var whitelist = Binder.GetInstance<ConfigService>().GetConfig<ErrorWhitelistConfig>();
            var entries = (List<string>)typeof(ErrorWhitelistConfig).GetField(list).GetValue(whitelist);
            entries.Add(entry);
            try
            {
                // Thrown, not just created, so the exception carries a stack trace, which an
                // exception that was never thrown lacks.
                try
                {
                    throw new IOException("disk full");
                }
                catch (IOException e)
                {
                    Debug.LogException(e);
                }
                Engine.RunUntilIdle();
            }
            finally
            {
                // Removed in finally so later cases see the original list even if logging throws.
                entries.Remove(entry);
            }

            // The newest report is taken to be this error's.
            var report = ErrorAnalytics.reports[ErrorAnalytics.reports.Count - 1];
            Assert.Equal(whitelisted ? 1 : 0, report.meta["whitelisted"]);
            Assert.True(report.meta.ContainsKey("hac"));
            var overlay = ErrorOverlay.Instance;
            Assert.Equal(!whitelisted, overlay != null);
            if (overlay)
            {
                // Continue closes the overlay so the shared scene is left without it; Assert.False
                // relies on Unity's conversion of an Object to bool.
                overlay.continueButton.onClick.Invoke();
                Engine.RunUntilIdle();
                Assert.False(ErrorOverlay.Instance);
            }
        }

        [Fact]
        public void SoundsPlayOnTheirGroupAndTheMusicSettingIsKept()
        {
            var audio = (AudioEngine)Binder.GetInstance<IAudioEngine>();
            var factory = Binder.GetInstance<CommandFactory>();

            // Music is turned off after playback starts but before the frame runs. A source must
            // still play on the music group while the mixer's Music parameter reads -80; the SFX
            // setting stays on.
            factory.Get<PlaySoundCommand>().Execute(new PlaySoundCommand.Data().ConfigureAsMusic(Sounds.Music.GAMEPLAY_BACKGROUND_MUSIC));
            audio.ToggleMusicVolume(false);
            Engine.Frame();

            Assert.Contains(audio.GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.outputAudioMixerGroup == audio.musicGroup);
            audio.mixer.GetFloat("Music", out float musicDb);
            Assert.Equal(-80f, musicDb);
            Assert.False(audio.IsMusicOn());
            Assert.True(audio.IsSfxOn());
            // Music is switched back on so the shared engine keeps its setting for later tests.
            audio.ToggleMusicVolume(true);
            Assert.True(audio.IsMusicOn());
        }
    }
}
