/*
 * Modal dialog showing daily challenge progress: completed levels out of the required count, the
 * objective icon, the reward and a live countdown. It subscribes to the city's tick and time-up
 * signals in OnPostConstruct and unsubscribes in OnDestroy. Ticks update the timer and time-up
 * closes the dialog. The close button, the back button and time-up each dismiss with Cancel, and
 * the go-to-level button dismisses with ShowMe. ShowDailyChallengeProgressCommand reads that
 * result to decide whether to navigate.
 */
using System;
using TMPro;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city {
  public class DailyChallengeProgressDialogRoot : AnimatedModalSceneRoot<DailyChallengeProgressDialogRoot.UserAction> {
    /// <summary>
    /// Result reported on dismissal; every way of closing gives Cancel except the go-to-level
    /// button.
    /// </summary>
    public enum UserAction {
      Cancel, ShowMe
    }

    public Button closeButton;
    public Button goToLevelButton;
    public TextMeshProUGUI objectiveCountLabel;
    public Image objectiveIcon;
    public TextMeshProUGUI rewardCountLabel;
    public Image rewardIcon;
    public TextMeshProUGUI explanationLabel;
    public DailyChallengeTimerPanel dailyChallengeTimerPanel;

    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public IDailyChallengeItemDescriptionsConfig _dailyChallengeItemDescriptionConfig { private get; set; }
    [Inject] public IBoostDescriptionConfig _boostDescriptionConfig { private get; set; }
    [Inject] public ConfigService _configService { private get; set; }
    [Inject] public CommandFactory _commandFactory { private get; set; }
    [Inject] public CitySignals _citySignals { private get; set; }

    public override void OnPostConstruct() {
      DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();
      DailyChallengeConfig dailyChallengeConfig = _configService.GetConfig<DailyChallengeConfig>();

      // Completed count; for example, 5 required with 2 remaining gives 3 of 5.
      int remaining = dailyChallengeConfig.levelsRequired - dailyChallengeModel.remainingNodes.Count;
      objectiveCountLabel.text = L.Format(LocaKeys.GENERAL_x_of_y_label, remaining, dailyChallengeConfig.levelsRequired);
      objectiveIcon.sprite = _dailyChallengeItemDescriptionConfig.GetDescriptionByIndex(dailyChallengeModel.objective).dailyChallengeDialogIcon;
      _citySignals.dailyChallengeSignals.tickDailyChallenge.AddListener(UpdateTimer);
      _citySignals.dailyChallengeSignals.timeUpDailyChallenge.AddListener(OnTimesUp);
      dailyChallengeTimerPanel.Setup(dailyChallengeModel.refreshTime);
      rewardCountLabel.text = L.Format(LocaKeys.GENERAL_x_label, dailyChallengeModel.reward.count);
      rewardIcon.sprite = _boostDescriptionConfig.GetDescriptionForType(dailyChallengeModel.reward.type).icon;
      explanationLabel.text = L.Format(LocaKeys.DAILY_CHALLENGE_collect_for, dailyChallengeConfig.levelsRequired);

      closeButton.AddClickListener(HandleCloseButtonClicked);
      goToLevelButton.AddClickListener(HandleGoToLevelButtonClicked);
    }

    public void OnDestroy() {
      _citySignals.dailyChallengeSignals.tickDailyChallenge.RemoveListener(UpdateTimer);
      _citySignals.dailyChallengeSignals.timeUpDailyChallenge.RemoveListener(OnTimesUp);
    }

    /// <summary>
    /// Treats the back button the same as the close button.
    /// </summary>
    protected override bool HandleBackButton() {
      Dismiss(UserAction.Cancel);
      return true;
    }

    private void HandleCloseButtonClicked() {
      Dismiss(UserAction.Cancel);
    }

    private void HandleGoToLevelButtonClicked() {
      Dismiss(UserAction.ShowMe);
    }

    private void UpdateTimer(TimeSpan timeRemaining) {
      // Listeners are removed only in OnDestroy, so ticks can still arrive after dismissal; this
      // check keeps a closing dialog from updating.
      if (!IsDismissed()) {
        dailyChallengeTimerPanel.UpdateTimerLabel(timeRemaining);
      }
    }

    private void OnTimesUp(string uuid) {
      // Avoids a second dismissal, for example when the user has already closed the dialog before
      // the challenge ran out.
      if (!IsDismissed()) {
        Dismiss(UserAction.Cancel);
      }
    }
  }
}
