/*
 * Checks the daily challenge on the timer service's per-second signal and turns the result into
 * city signals. On the first tick after a challenge runs out, it dispatches the time-up signal
 * with that challenge's uuid and refreshes the city. While the challenge is active, it dispatches
 * the remaining time instead.
 */
using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city {
  public class DailyChallengeController : BaseCommandController {
    /// <summary>
    /// Holds the uuid last reported as timed out. This way the time-up signal and the city refresh
    /// happen once per challenge instead of every second while it stays expired.
    /// </summary>
    private string _timedOutDailyChallengeUUID = string.Empty;

    [Inject] public ITimerServiceEngine _timerServiceEngine { private get; set; }
    [Inject] public ICityEngine _cityEngine { private get; set; }
    [Inject] public CityModel _cityModel { private get; set; }
    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public CitySignals _citySignals { private get; set; }

    protected override void OnPostConstruct() {
      _timerServiceEngine.perSecondUpdateSignal.AddListener(TimerTick);
    }

    protected override void OnDeconstruct() {
      _timerServiceEngine.perSecondUpdateSignal.RemoveListener(TimerTick);
    }

    private void TimerTick(DateTime utcNow) {
      DailyChallengeModel dailyChallenge = _userDataModel.GetInventory().GetDailyChallengeModel();
      if (dailyChallenge.TimeUp() && _timedOutDailyChallengeUUID != dailyChallenge.uuid) {
        _timedOutDailyChallengeUUID = dailyChallenge.uuid;
        // Dispatch a "Times up" signal
        _citySignals.dailyChallengeSignals.timeUpDailyChallenge.Dispatch(_timedOutDailyChallengeUUID);
        // Refresh the city to remove bobbles
        _cityEngine.UpdateCity(_cityModel);
      } else if (dailyChallenge.IsActive()) {
        // Send a tick notification so the UI can update.
        TimeSpan timeRemaining = dailyChallenge.refreshTime.Subtract(DateTime.Now);
        _citySignals.dailyChallengeSignals.tickDailyChallenge.Dispatch(timeRemaining);
      }
    }
  }
}
