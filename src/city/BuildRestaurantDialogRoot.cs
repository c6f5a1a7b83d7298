/*
 * Configure stores the node and lists the rewards from the restaurant's config. Claiming runs
 * ClaimRestaurantResourcesCommand; only when it succeeds does the dialog close, with a Built
 * result holding the command's net coins and resources. A failed claim leaves the dialog open.
 */
using System.Collections;
using TMPro;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Opened on a tap on an unbuilt restaurant whose builders are all collected: lists its rewards
    /// and claims them.
    /// </summary>
    public class BuildRestaurantDialogRoot : BaseBuildDialogRoot
    {
        public Button closeButton;
        public Button claimButton;
        public TextMeshProUGUI nameLabel;
        public Image buildingIcon;
        public ResourceListPanel rewardsResourceList;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CityModel _cityModel { private get; set; }
        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }

        private NodePath _nodePath;

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(HandleCloseButtonClicked);
            claimButton.AddClickListener(HandleClaimButtonClicked);
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            nameLabel.text = LocalizationHelpers.GetBuildingName(_cityModel, nodePath);
            buildingIcon.sprite = _buildingSpriteHelper.GetSprite(nodePath, _cityModel);
            // No missing types are passed, because the rewards are only listed, not checked
            // against held resources.
            rewardsResourceList.UpdateWithResources(_cityModel.cityConfig.GetRestaurantNodeConfig(nodePath).GetResourceRewards(), _resourceDescriptions, false, null);
        }

        private void HandleClaimButtonClicked()
        {
            StartCoroutine(ClaimRoutine());
        }

        private IEnumerator ClaimRoutine()
        {
            ClaimRestaurantResourcesCommand command = _commandFactory.Get<ClaimRestaurantResourcesCommand>();
            // This waits for the claim command to finish before reading its outcome.
            yield return command.ExecuteAsync(_nodePath);
            if (command.WasSuccessful)
            {
                // A claim is reported as Built, so callers handle it the same way as any other
                // construction.
                Dismiss(BuildResult.Built(command.netCoins, command.netResources));
            }
        }
    }
}
