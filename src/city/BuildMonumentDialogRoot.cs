/*
 * Configure works out the node's build price and which resource types the held resources lack.
 * Those two drive the resource list and decide which button shows. Both are worked out only in
 * Configure and are not refreshed while the dialog is open. Building runs BuildMonumentCommand
 * asynchronously, and only a successful run closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Lists a monument's build price against the resources held; builds it, or shows where the
    /// missing resources are won.
    /// </summary>
    public class BuildMonumentDialogRoot : BaseBuildDialogRoot
    {
        public ResourceListPanel buildPanelResourceList;
        public Button showMeButton;
        public Button buildButton;
        public Button closeButton;
        public TextMeshProUGUI nameLabel;
        public Image buildingIcon;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CityModel _cityModel { private get; set; }
        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        private NodePath _nodePath;
        private List<Resource.Type> _missingResourceTypes;

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(HandleCloseButtonClicked);
            buildButton.AddClickListener(HandleBuildButtonClicked);
            showMeButton.AddClickListener(() => Dismiss(BuildResult.ShowMeMissingResources(_missingResourceTypes)));
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            ResourceCollection buildPrice = _cityModel.cityConfig.GetMonumentNodeConfig(nodePath).GetBuildPrice();
            // The missing collection becomes a plain list of resource types; an empty list means
            // the whole price is covered.
            _missingResourceTypes = _cityModel.GetResources().GetMissingResources(buildPrice).GetResources().ConvertAll(resource => resource.type);
            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            buildingIcon.sprite = _buildingSpriteHelper.GetSprite(nodePath, _cityModel);
            // The full price and the missing types go to the list panel together.
            buildPanelResourceList.UpdateWithResources(buildPrice, _resourceDescriptions, false, _missingResourceTypes);
            // Exactly one of build or show-me is active, chosen by whether any type is missing.
            buildButton.gameObject.SetActive(_missingResourceTypes.Count == 0);
            showMeButton.gameObject.SetActive(_missingResourceTypes.Count > 0);
        }

        private void HandleBuildButtonClicked()
        {
            StartCoroutine(BuildRoutine());
        }

        private IEnumerator BuildRoutine()
        {
            BuildMonumentCommand command = _commandFactory.Get<BuildMonumentCommand>();
            yield return command.ExecuteAsync(_nodePath);
            // On failure nothing happens and the dialog stays open. On success the purchase sound
            // plays, then the dialog dismisses with the command's net coins and resources.
            if (command.WasSuccessful)
            {
                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_SUCCESFULL, true);
                Dismiss(BuildResult.Built(command.netCoins, command.netResources));
            }
        }
    }
}
