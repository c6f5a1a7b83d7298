/*
 * Runs the rate-me flow as a chain of modals. It first records the showing in LocalHistory, then
 * asks whether the player likes the game. Yes leads to the rate-now, later or never dialog. No
 * records the dislike, then offers Helpshift feedback followed by a thank-you dialog. Cancel ends
 * the flow. Each answer is sent as a rating-funnel event with a running step index.
 */
using System.Collections;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class ShowRateMeDialogCommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { protected get; set; }

        [Inject]
        public IHelpshiftService _helpshiftService { protected get; set; }

        [Inject]
        public ITrackingService _trackingService { protected get; set; }
        
        [Inject]
        public ConfigService _configService { private get; set; }

        protected override IEnumerator Run()
        {
            SBDebug.AddBreadcrumb("ShowRateMeDialog");
            
            // This is read before OnShowRateMe updates the history, so the check uses the state
            // from before this showing.
            var isUpdate = LocalHistory.Instance.ShouldRateMeBeConsideredUpdate();
            LocalHistory.Instance.OnShowRateMe();
            LocalHistory.Save();

            // stepIndex numbers funnel events in order. For example, a Yes then Never run sends
            // start 0, yes_like 1 and never 2.
            var stepIndex = 0;
            _trackingService.TrackRatingFunnel("start", stepIndex);
            stepIndex++;
            var yesNoCommand = _commandFactory.Get<ShowModalDialogCommand<RateMeYesNoRoot, RateMeYesNoRoot.Result>>();
            // The callback passes isUpdate to the dialog root through Configure.
            yield return yesNoCommand.ExecuteAsync(root => { root.Configure(isUpdate); });
            switch (yesNoCommand.UserAction)
            {
                case RateMeYesNoRoot.Result.Yes:
                    SBDebug.AddBreadcrumb("RateMe:Yes");
                    _trackingService.TrackRatingFunnel("yes_like", stepIndex);
                    stepIndex++;

                    var yesCommand = _commandFactory.Get<ShowModalDialogCommand<RateMeYesRoot, RateMeYesRoot.Result>>();
                    yield return yesCommand.ExecuteAsync();
                    var neverAskAgain = false;
                    switch (yesCommand.UserAction)
                    {
                        case RateMeYesRoot.Result.Never:
                            _trackingService.TrackRatingFunnel("never", stepIndex);
                            stepIndex++;
                            neverAskAgain = true;
                            break;
                        case RateMeYesRoot.Result.AskLater:
                            _trackingService.TrackRatingFunnel("later", stepIndex);
                            stepIndex++;
                            // Don't set "neverAskAgain" - just leave it where it already is.
                            break;
                        case RateMeYesRoot.Result.RateNow:
                            _trackingService.TrackRatingFunnel("rate_app_now", stepIndex);
                            stepIndex++;
                            var updateURLs = _configService.GetConfig<GeneralConfig>().updateURLs;
                            string url = updateURLs.GetURL(SbsEnvironment.CurrentEnvironment);
                            UnityEngine.Application.OpenURL(url);
                            // After the store URL is opened, only Android marks the prompt as
                            // never to be asked again. On other platforms the flag stays as it
                            // was.
                            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
                            {
                                neverAskAgain = true;
                            }
                            break;
                    }

                    // History is saved only when the flag was set. AskLater, and RateNow off
                    // Android, write nothing here.
                    if (neverAskAgain)
                    {
                        LocalHistory.Instance.rateMe.neverShowAgain = true;
                        LocalHistory.Save();
                    }
                    break;
                case RateMeYesNoRoot.Result.No:
                    SBDebug.AddBreadcrumb("RateMe:No");
                    _trackingService.TrackRatingFunnel("no_dont_like", stepIndex);
                    stepIndex++;
                    // The No answer is saved before the feedback dialog appears.
                    LocalHistory.Instance.rateMe.didNotLikeCurrentVersion = true;
                    LocalHistory.Save();

                    var feedbackCommand = _commandFactory.Get<ShowModalDialogCommand<RateMeFeedbackRoot, RateMeFeedbackRoot.Result>>();
                    yield return feedbackCommand.ExecuteAsync();
                    var result = feedbackCommand.UserAction;
                    if (result == RateMeFeedbackRoot.Result.GiveFeedback)
                    {
                        // Helpshift feedback is requested first, then the thank-you modal is
                        // awaited. submitted_feedback is tracked only after that modal closes.
                        _helpshiftService.ShowRatingFeedback();
                        yield return _commandFactory.Get<ShowModalDialogCommand<RateMeThankYouRoot>>().ExecuteAsync();
                        _trackingService.TrackRatingFunnel("submitted_feedback", stepIndex);
                        stepIndex++;
                    }
                    else
                    {
                        // Any other feedback result, including NotNow from the close or back
                        // button, tracks no_feedback.
                        _trackingService.TrackRatingFunnel("no_feedback", stepIndex);
                        stepIndex++;
                    }
                    break;
                // Cancel saves nothing beyond the showing recorded at the start.
                case RateMeYesNoRoot.Result.Cancel:
                    _trackingService.TrackRatingFunnel("cancel", stepIndex);
                    stepIndex++;
                    break;
            }
        }
    }
}
