/*
 * Shows the progress dialog, waits for it to close, and acts only on the ShowMe choice. If the
 * challenge is in the player's current city and still has levels left, it opens a recommended
 * level with the challenge uuid as tracking data. If the challenge is in another city, it shows
 * the different-city dialog instead.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class ShowDailyChallengeProgressCommand : AsyncCommand {
    [Inject] public CommandFactory _commandFactory { get; set; }
    [Inject] public UserDataModel _userDataModel { get; set; }

    protected override IEnumerator Run() {
      ShowModalDialogCommand<DailyChallengeProgressDialogRoot, DailyChallengeProgressDialogRoot.UserAction> showDialogCommand =
        _commandFactory.Get<ShowModalDialogCommand<DailyChallengeProgressDialogRoot, DailyChallengeProgressDialogRoot.UserAction>>();

      yield return showDialogCommand.ExecuteAsync();

      DailyChallengeProgressDialogRoot.UserAction userAction = showDialogCommand.UserAction;

      if (userAction == DailyChallengeProgressDialogRoot.UserAction.ShowMe) {
        yield return _coroutineRunner.StartRoutine(GoToLevelRoutine());
      }
    }

    private IEnumerator GoToLevelRoutine() {
      DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();
      if (dailyChallengeModel.city == _userDataModel.progress.worldProgress.currentCity) {
        // An empty list means the challenge is already done, so there is no level to open and only
        // a warning is logged.
        if (dailyChallengeModel.remainingNodes.Count > 0) {
          yield return _commandFactory.Get<OpenRecommendedLevelForDailyChallengeCommand>().ExecuteAsync(new ShowMeButtonFlowTrackingData("DailyChallenge", dailyChallengeModel.uuid));
        } else {
          SBDebug.LogWarning("GoToLevelRoutine called on an already completed daily challenge");
        }
      } else {
        yield return _commandFactory.Get<ShowModalDialogCommand<DailyChallengeDifferentCityDialogRoot>>().ExecuteAsync();
      }
    }
  }
}
