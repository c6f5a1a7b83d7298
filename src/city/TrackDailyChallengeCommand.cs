/*
 * Sends a tracking event for the current daily challenge with its uuid, city, remaining item
 * count, objective index, reward amount and type, a state string and its creation day. A challenge
 * with no reward object is not tracked; it is given an empty Reward and marked invalid instead.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class TrackDailyChallengeCommand : BaseCommand {
    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public ITrackingService _trackingService { private get; set; }

    public virtual void Execute() {
      IUserInventoryReadonly inventory = _userDataModel.GetInventory();
      DailyChallengeModel dailyChallenge = inventory.GetDailyChallengeModel();

      // Sometimes from V1 migration daily challenge model looks broken
      if (dailyChallenge.reward == null) {
        dailyChallenge.reward = new Reward();
        dailyChallenge.valid = false;
        SBDebug.LogWarning("Daily challenge reward was null");
        return;
      }

      Dictionary<string, object> trackingParameters = new Dictionary<string, object>();
      trackingParameters["uuid"] = dailyChallenge.uuid;
      trackingParameters["city"] = dailyChallenge.city;
      trackingParameters["itms_remain"] = dailyChallenge.remainingNodes.Count;
      trackingParameters["o_index"] = dailyChallenge.objective;
      trackingParameters["r_amount"] = dailyChallenge.reward.count;
      trackingParameters["r_type"] = (int)dailyChallenge.reward.type;
      trackingParameters["chl_state"] = GetDailyChallengeState(dailyChallenge);
      trackingParameters["start_ts"] = GetCreationDayTimestamp(dailyChallenge.creationTime);
      _trackingService.TrackDailyChallenge(trackingParameters);
    }

    private string GetDailyChallengeState(DailyChallengeModel dailyChallenge) {
      // Checks run in order: an invalid challenge reports invalid even if it is collected or timed
      // out, and collected takes precedence over timeup.
      if (!dailyChallenge.valid) {
        return "invalid";
      } else if (dailyChallenge.collected) {
        return "collected";
      } else if (dailyChallenge.TimeUp()) {
        return "timeup";
      } else {
        return "in_progress";
      }
    }

    private int GetCreationDayTimestamp(DateTime creationTime) {
      // Packs the date as decimal digits year, month, day with the time dropped. For example,
      // month 3 and day 7 add 300 + 7, so the number ends in 0307 after the year digits.
      return (creationTime.Year * 10000) + (creationTime.Month * 100) + creationTime.Day;
    }
  }
}
