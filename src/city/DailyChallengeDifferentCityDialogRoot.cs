/*
 * Modal dialog that names the city stored in the current daily challenge. On post-construct it
 * looks up that city's config by the challenge's city index and shows its localized name. The OK
 * and close buttons both just dismiss the dialog, so it reports no user choice.
 */
using TMPro;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city {
  public class DailyChallengeDifferentCityDialogRoot : AnimatedModalSceneRoot {
    public TextMeshProUGUI cityNameLabel;
    public Button okButton;
    public Button closeButton;

    [Inject] public UserDataModel _userDataModel { private get; set; }
    [Inject] public ContentService _contentService { private get; set; }
    [Inject] public IDailyChallengeItemDescriptionsConfig _dailyChallengeItemDescriptionConfig { private get; set; }

    public override void OnPostConstruct() {
      DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();
      WorldCitiesContentHelper cityHelper = _contentService.GetWorldCities();
      WorldCityConfig city = cityHelper.GetCityContentForIndex(dailyChallengeModel.city).GetWorldCityConfig();

      cityNameLabel.text = L.Format(city.cityLocaKey);

      closeButton.AddClickListener(HandleOkOrCloseButtonClicked);
      okButton.AddClickListener(HandleOkOrCloseButtonClicked);
    }

    private void HandleOkOrCloseButtonClicked() {
      Dismiss();
    }
  }
}
