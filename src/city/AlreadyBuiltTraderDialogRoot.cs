/*
 * Configure fills in the trader's name for the node and the shared trader already-built text. The
 * close button dismisses without a result, and no icon is set.
 */
using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shown on a tap on a trader whose deal is done.
    /// </summary>
    public class AlreadyBuiltTraderDialogRoot : AnimatedModalSceneRoot
    {
        public Button closeButton;
        public TextMeshProUGUI nameLabel;
        public TextMeshProUGUI descriptionLabel;

        [Inject]
        public CityModel _cityModel { private get; set; }

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(Dismiss);
        }

        public void Configure(NodePath nodePath)
        {
            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            descriptionLabel.text = LocalizationHelpers.GetAlreadyBuiltText(BuildingType.Trader);
        }
    }
}
