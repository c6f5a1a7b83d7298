using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city {
  public class SetupNewDailyChallengeModelCommand : BaseCommand {
    // The maximum amount of objectives that the player will remember.
    public const int MAX_MEMORY = 2;

    private DailyChallengeConfig _dailyChallengeConfig;
    private bool _validReward;

    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public ConfigService _configService { private get; set; }
    [Inject] public IDailyChallengeItemDescriptionsConfig _dailyChallengeItemDescriptions { private get; set; }
    [Inject] public CommandFactory _commandFactory { private get; set; }

    public virtual DailyChallengeModel Execute() {
      DailyChallengeModel model = new DailyChallengeModel();
      // This is the challenge being replaced, and its objective history is carried over. It must
      // be read before the caller stores the new model.
      DailyChallengeModel invalidChallenge = _userDataModel.inventory.dailyChallengeModel;

      model.uuid = Guid.NewGuid().ToString("N");
      _dailyChallengeConfig = _configService.GetConfig<DailyChallengeConfig>();
      // SelectReward also sets _validReward, so it must run before valid is computed below.
      model.reward = SelectReward(_dailyChallengeConfig.possibleRewards);
      model.collected = false;
      // The refresh time is local clock time taken from config.
      model.refreshTime = NextRefreshTime(DateTime.Now, _dailyChallengeConfig.refreshTimeHour, _dailyChallengeConfig.refreshTimeMinute);
      model.creationTime = DateTime.Now;
      model.remainingNodes = _commandFactory.Get<SelectDailyChallengeLevelsCommand>().Execute(_dailyChallengeConfig.levelsRequired);
      // Valid only if every required level was found and an unlocked boost was chosen. For
      // example, levelsRequired 3 with only 2 qualifying levels gives an invalid challenge.
      model.valid = (model.remainingNodes.Count == _dailyChallengeConfig.levelsRequired) && _validReward;
      model.pastObjectives = CreateObjectiveHistory(invalidChallenge.pastObjectives, invalidChallenge.objective, invalidChallenge.valid);
      // The new objective is picked with the remembered past objectives passed in.
      model.objective = _dailyChallengeItemDescriptions.GetRandomIndex(model.pastObjectives);
      model.city = _userDataModel.progress.worldProgress.currentCity;
      return model;
    }

    /// <summary>
    /// possibleRewards must hold at least one entry. Index 0 is read even when no boost is
    /// unlocked, and in that case the reward is marked invalid.
    /// </summary>
    private Reward SelectReward(List<RewardPossibility> possibleRewards) {
      int possibleRewardCount = possibleRewards.Count;
      float[] chanceArray = new float[possibleRewardCount];
      bool[] validRewardsArray = new bool[possibleRewardCount];

      // Kind of lame, but since the select command will be looking over looking at the type of
      // boost rewards that are unlocked lets build some arrays to make the selection easier
      bool hasAnyUnlocked = false;
      for (int i = 0; i < possibleRewardCount; i++) {
        chanceArray[i] = possibleRewards[i].chance;
        validRewardsArray[i] = _userDataModel.progress.IsFeatureUnlocked(UnlockableFeatures.GetFeatureForBoost(possibleRewards[i].boostType));
        hasAnyUnlocked = hasAnyUnlocked || validRewardsArray[i];
      }

      int selectedIndex = 0;
      _validReward = false;
      if (hasAnyUnlocked) {
        selectedIndex = RandomIndexGenerator.GetIndex(chanceArray, validRewardsArray);
        _validReward = true;
      } else if (SbsEnvironment.CurrentEnvironment != SbsEnvironment.Environment.PRODUCTION) {
        SBDebug.LogError("No boosts unlocked to reward for daily challenge. This really shouldn't happen.");
      }

      BoostType boostType = possibleRewards[selectedIndex].boostType;
      return new Reward(boostType, possibleRewards[selectedIndex].count);
    }

    /// <summary>
    /// Returns the next occurrence of the given time strictly after currentTime. With a 09:00
    /// refresh, 08:00 gives 09:00 the same day, while 09:00 or 14:30 gives 09:00 the next day.
    /// </summary>
    public static DateTime NextRefreshTime(DateTime currentTime, int refreshTimeHour, int refreshTimeMinute) {
      DateTime next = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, refreshTimeHour, refreshTimeMinute, 0);
      if (next <= currentTime) {
        next = next.AddDays(1);
      }
      return next;
    }

    // When creating the new history, synthesize the past objectives array with the last objective
    // if the last objective was valid
    private List<int> CreateObjectiveHistory(List<int> pastObjectives, int lastObjective, bool isPriorValid) {
      // Only synthesize a new list if we are valid
      if (isPriorValid) {
        // Remove objectives that are too old
        while (pastObjectives.Count >= MAX_MEMORY) {
          // Keeps at most MAX_MEMORY entries after the add below. With MAX_MEMORY 2, [4, 7] plus
          // last objective 1 becomes [7, 1].
          pastObjectives.RemoveAt(0);
        }

        // Add the new entires
        pastObjectives.Add(lastObjective);
      }
      // The previous model's list is changed in place and returned, not copied.
      return pastObjectives;
    }
  }
}
