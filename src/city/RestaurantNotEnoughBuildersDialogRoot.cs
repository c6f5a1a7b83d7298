/*
 * A dialog for a building node that still lacks builders. Configure caches the node's
 * builders-dependent config and renders the building sprite into the raw image as a construction
 * texture. It then fills the counter panel with the collected and needed builder counts and the
 * type's description. Confirming dismisses with a "show me missing builders" result built from the
 * cached config.
 */
#pragma warning restore 01591
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city
{
    public class RestaurantNotEnoughBuildersDialogRoot : BaseBuildDialogRoot {
        public Button confirmButton;
        public Button closeButton;
        public RawImage buildingIconRaw;
        public BuildingConstructionTextureHelper buildingConstructionTextureHelper;
        public BeaverCounterPanel beaverCounterPanel;

        /// <summary>
        /// Written in Configure and read by ShowMe, so Configure has to run before the confirm
        /// button is pressed.
        /// </summary>
        private IBuildersDependentConfig _buildersDependentConfig;

        [Inject]
        public CityModel _cityModel { private get; set; }

        [Inject]
        public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        public override void OnPostConstruct() {
            closeButton.AddClickListener(HandleCloseButtonClicked);
            confirmButton.AddClickListener(ShowMe);
            // Keeps the raw image transparent until Configure gives it a texture; ApplyToRawImage
            // then sets the color back to white.
            buildingIconRaw.color = Color.clear;
        }

        public override void Configure(NodePath nodePath) {
            _buildersDependentConfig = _cityModel.GetBuildersDependentNodeAt(nodePath);
            BuildingType buildingType = _buildersDependentConfig.GetBuilderType();

            Sprite buildingSprite = _buildingSpriteHelper.GetSprite(nodePath, _cityModel);
            // The helper sizes its render texture from the raw image's current rect, rounding
            // width and height to whole pixels.
            buildingConstructionTextureHelper.ApplyToRawImage(buildingIconRaw, buildingSprite);

            int numAvailableBuilders = _cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath);
            int numRequiredBuilders = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);
            BuilderDescriptionConfigEntry descriptionEntry = _builderDescriptionsConfig.GetDescriptionForType(buildingType);
            beaverCounterPanel.Configure(numAvailableBuilders, numRequiredBuilders, descriptionEntry, _buildersDependentConfig);
        }

        void ShowMe() {
            Dismiss(BuildResult.ShowMeMissingBuilders(_buildersDependentConfig));
        }
    }
}
