/*
 * Grants the daily challenge reward once every level in the challenge is done, but only if the
 * feature flag is on and the feature is unlocked. It adds the reward boost, marks the challenge
 * collected, saves, refreshes the resource bar's challenge panel, and then waits for the
 * completion dialog.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class DailyChallengeHandleIfCompleteCommand : AsyncCommand {
    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public CommandFactory _commandFactory { private get; set; }
    [Inject] public FeatureFlags _featureFlags { private get; set; }
    [Inject] public AuxEnginesHolder _auxScenesHolder { private get; set; }

    protected override IEnumerator Run() {
      if (!_featureFlags.dailyChallenge || !_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.DAILY_CHALLENGE)) {
        yield break;
      }

      DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();
      // DailyChallengeLevelCompleteCommand removes nodes as levels are won, so a count of zero
      // means all required levels are complete.
      if (dailyChallengeModel.IsActive() && dailyChallengeModel.remainingNodes.Count == 0) {
        // Grant reward
        IResourceBarEngine resourceBarRoot = _auxScenesHolder.resourceBarEngine;
        ModifyBoostAmountCommand modifyBoostCommand = _commandFactory.Get<ModifyBoostAmountCommand>();
        modifyBoostCommand.Setup(dailyChallengeModel.reward.type, dailyChallengeModel.reward.count);
        modifyBoostCommand.Execute();
        // Set before the save so the stored data includes it.
        dailyChallengeModel.collected = true;
        _commandFactory.Get<SaveUserDataCommand>().Execute();
        resourceBarRoot.RefreshDailyChallengePanel();
        yield return _commandFactory.Get<ShowDailyChallengeCompleteDialogCommand>().ExecuteAsync();
      }
    }
  }
}
