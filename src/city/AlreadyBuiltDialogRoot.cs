using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Shown on a tap on a built monument, restaurant or roadblock.
    /// </summary>
    public class AlreadyBuiltDialogRoot : AnimatedModalSceneRoot
    {
        public Button closeButton;
        public TextMeshProUGUI nameLabel;
        public TextMeshProUGUI descriptionLabel;
        public Image buildingIcon;

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IBuildingSpriteHelper _buildingSpriteHelper { private get; set; }

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(Dismiss);
        }

        /// <summary>
        /// A monument shows its name only; the other types add their "already built" text.
        /// </summary>
        public void Configure(NodePath nodePath)
        {
            BuildingType buildingType = _cityModel.GetBuildingType(nodePath);
            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            descriptionLabel.text = buildingType == BuildingType.Monument ? string.Empty : LocalizationHelpers.GetAlreadyBuiltText(buildingType);
            buildingIcon.sprite = _buildingSpriteHelper.GetSprite(nodePath, _cityModel);
        }
    }
}
