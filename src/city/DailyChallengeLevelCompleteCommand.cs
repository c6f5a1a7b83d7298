/*
 * Crosses a finished level off the active daily challenge. If the feature is enabled and unlocked
 * and the level's path is still in remainingNodes, the path is removed and user data is saved.
 * Nothing is saved when the path was not in the list, so replaying a level already counted changes
 * nothing.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class DailyChallengeLevelCompleteCommand : BaseCommand {
    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public CommandFactory _commandFactory { private get; set; }
    [Inject] public FeatureFlags _featureFlags { private get; set; }

    public void Execute(NodePath nodePath) {
      DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();

      if (!_featureFlags.dailyChallenge || !_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.DAILY_CHALLENGE)) {
        return;
      }

      if (dailyChallengeModel.IsActive() && dailyChallengeModel.remainingNodes.Remove(nodePath)) {
        _commandFactory.Get<SaveUserDataCommand>().Execute();
      }
    }
  }
}
