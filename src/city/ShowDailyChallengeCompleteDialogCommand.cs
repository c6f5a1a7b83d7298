/*
 * Shows the daily challenge reward dialog and waits for it to close. If the feature flag is off or
 * the feature is locked, it ends at once without showing anything.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class ShowDailyChallengeCompleteDialogCommand : AsyncCommand {
    [Inject] public CommandFactory _commandFactory { protected get; set; }
    [Inject] public FeatureFlags _featureFlags { protected get; set; }
    [Inject] public UserDataModel _userDataModel { private get; set; }

    protected override IEnumerator Run() {
      if (!_featureFlags.dailyChallenge || !_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.DAILY_CHALLENGE)) {
        yield break;
      }

      ShowModalDialogCommand<DailyChallengeRewardDialogRoot> dailyChallengeResultCommand = _commandFactory.Get<ShowModalDialogCommand<DailyChallengeRewardDialogRoot>>();
      yield return dailyChallengeResultCommand.ExecuteAsync();
    }
  }
}
