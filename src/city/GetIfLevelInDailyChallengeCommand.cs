/*
 * Reports whether a level belongs to the current daily challenge. When the feature is enabled,
 * unlocked and the challenge is active, it sets whether the level's path is still among the
 * remaining nodes, along with the objective index. Otherwise the item is returned as constructed,
 * with neither field set here.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class GetIfLevelInDailyChallengeCommand : BaseCommand {
    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public FeatureFlags _featureFlags { private get; set; }

    public GameplayResultsParameters.DailyChallengeItem Execute(NodePath nodePath) {
      DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();
      GameplayResultsParameters.DailyChallengeItem result = new GameplayResultsParameters.DailyChallengeItem();

      if (_featureFlags.dailyChallenge && _userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.DAILY_CHALLENGE) && dailyChallengeModel.IsActive()) {
        result.wasItemFound = dailyChallengeModel.remainingNodes.Contains(nodePath);
        result.objectiveIndex = dailyChallengeModel.objective;
      }

      return result;
    }
  }
}
