/*
 * Shows the current daily challenge in a HUD panel. Setup hides the panel when the challenge is
 * invalid or already collected. Otherwise it fills in the progress count, the objective icon and
 * the countdown, and binds the details button to detailsButtonPressedSignal. The camera passed to
 * Setup is stored before the early return, so GetItemLocation can convert the icon's world
 * position to screen space even when the panel is hidden. UpdateTimer only forwards a remaining
 * time to the timer panel, so callers must drive the countdown.
 */
using System;
using TMPro;
using alsanor.spiritbubbles.city;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application {
  public class DailyChallengePanel : MonoBehaviour {
    public Button getDetailsButton;
    public TextMeshProUGUI countLabel;
    public Image objectiveIcon;
    public DailyChallengeTimerPanel dailyChallengeTimerPanel;
    public ButtonSignal detailsButtonPressedSignal = new ButtonSignal();

    private Camera _UICamera;

    public void Setup(DailyChallengeModel dailyChallengeModel, DailyChallengeConfig dailyChallengeConfig, IDailyChallengeItemDescriptionsConfig descriptionConfig, Camera UICamera) {
      _UICamera = UICamera;
      if (!dailyChallengeModel.valid || dailyChallengeModel.collected) {
        gameObject.SetActive(false);
        return;
      }

      SetupActiveDailyChallengePanel(dailyChallengeModel, dailyChallengeConfig, descriptionConfig);
    }

    public Vector2 GetItemLocation() {
      // Relies on the camera stored by Setup, so Setup must run first.
      return _UICamera.WorldToScreenPoint(objectiveIcon.transform.position);
    }

    private void SetupActiveDailyChallengePanel(DailyChallengeModel dailyChallengeModel, DailyChallengeConfig dailyChallengeConfig, IDailyChallengeItemDescriptionsConfig descriptionConfig) {
      gameObject.SetActive(true);

      // remainingNodes shrinks as levels are won, so this is the completed count. For example, 5
      // required with 2 remaining gives 3 of 5.
      int remaining = dailyChallengeConfig.levelsRequired - dailyChallengeModel.remainingNodes.Count;
      countLabel.text = L.Format(LocaKeys.GENERAL_x_of_y_label, remaining, dailyChallengeConfig.levelsRequired);
      objectiveIcon.sprite = descriptionConfig.GetDescriptionByIndex(dailyChallengeModel.objective).hudIcon;
      dailyChallengeTimerPanel.Setup(dailyChallengeModel.refreshTime);
      detailsButtonPressedSignal.BindToButton(getDetailsButton);
    }

    public void UpdateTimer(TimeSpan remainingTime) {
      dailyChallengeTimerPanel.UpdateTimerLabel(remainingTime);
    }
  }
}
