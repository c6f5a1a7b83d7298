using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using UnityEngine;

namespace alsanor.spiritbubbles.city {
  // This command will check to see if the players daily challenge should be refreshed
  // this command should happen on app start.
  public class RefreshDailyChallengeModelCommand : BaseCommand {
    [Inject] public FeatureFlags _featureFlags { private get; set; }
    [Inject] public CommandFactory _commandFactory { private get; set; }
    [Inject] public UserDataModel _userDataModel { private get; set; }

    public void Execute() {
      if (!_featureFlags.dailyChallenge || !_userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.DAILY_CHALLENGE)) {
        return;
      }

      IUserInventoryReadonly userInventory = _userDataModel.GetInventory();
      bool previousValid = userInventory.GetDailyChallengeModel().valid;
      bool timesUp = userInventory.GetDailyChallengeModel().TimeUp();

      // A new challenge replaces one that was never valid or has expired.
      if (previousValid == false || timesUp) {
        // Track timed out challenge
        if (timesUp) {
          _commandFactory.Get<TrackDailyChallengeCommand>().Execute();
        }

        _userDataModel.inventory.dailyChallengeModel = _commandFactory.Get<SetupNewDailyChallengeModelCommand>().Execute();
        _commandFactory.Get<SaveUserDataCommand>().Execute();
      }
    }
  }
}
