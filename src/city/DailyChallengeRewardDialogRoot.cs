using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shown when the last node of the daily challenge is cleared and its reward is given: the
    /// boost and its count; the collect button closes it.
    /// </summary>
    public class DailyChallengeRewardDialogRoot : AnimatedModalSceneRoot
    {
        public TextMeshProUGUI rewardCountLabel;
        public Image rewardIcon;
        public Button collectButton;

        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public IBoostDescriptionConfig _boostDescriptionConfig { private get; set; }

        public override void OnPostConstruct()
        {
            Reward reward = _userDataModel.GetInventory().GetDailyChallengeModel().reward;
            rewardCountLabel.text = L.Format(LocaKeys.GENERAL_x_label, reward.count);
            rewardIcon.sprite = _boostDescriptionConfig.GetDescriptionForType(reward.type).icon;
            collectButton.AddClickListener(Dismiss);
        }
    }
}
