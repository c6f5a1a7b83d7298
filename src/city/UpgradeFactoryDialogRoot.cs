/*
 * A dialog for upgrading a built factory. Configure asks CalculateFactoryUpgradeParametersCommand
 * for the next tier index and its price. It shows the factory's name, sprite and price, and marks
 * each tier panel as purchased, next or locked relative to that index. It also opens a funnel
 * record with a Show step. The upgrade button tracks the choice and runs UpgradeFactoryCommand; on
 * success it plays a purchase sound and dismisses with an Upgraded result.
 */
#pragma warning restore 01591
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city
{
    public class UpgradeFactoryDialogRoot : BaseBuildDialogRoot
    {
        public Button closeButton;
        public TextMeshProUGUI nameLabel;
        public Image factoryIcon;
        public List<UpgradeFactoryTierPanel> tierPanels;
        public Button upgradeButton;
        public TextMeshProUGUI upgradeButtonLabel;
        public Image upgradeButtonCoinIcon;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CityModel _cityModel { private get; set; }
        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }
        [Inject]
        public ICoinsShopDescriptionsConfig _coinsShopDescriptions { private get; set; }

        NodePath _nodePath;
        HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;

        public override void OnPostConstruct()
        {
            closeButton.AddClickListener(HandleCloseButtonClicked);
            upgradeButton.AddClickListener(HandleUpgradeButtonClicked);
        }

        public override void Configure(NodePath nodePath)
        {
            _nodePath = nodePath;
            FactoryUpgradeParameters factoryUpgradeParameters = _commandFactory.Get<CalculateFactoryUpgradeParametersCommand>().Execute(nodePath);
            Resource.Type factoryResourceType = _cityModel.GetFactoryResourceType(nodePath);

            nameLabel.text = LocalizationHelpers.GetFactoryName(factoryResourceType);
            factoryIcon.sprite = _buildingSpriteHelper.GetSprite(_nodePath, _cityModel);
            upgradeButtonLabel.text = L.FormatNumber(factoryUpgradeParameters.upgradePrice);
            upgradeButtonCoinIcon.sprite = _coinsShopDescriptions.GetIcon();

            for (int i = 0; i < tierPanels.Count; i++) {
                UpgradeFactoryTierPanel.Data data = new UpgradeFactoryTierPanel.Data();
                // Panels below nextTierIndex count as purchased, the panel equal to it is the next
                // to buy (both flags false), and panels above it are locked. Example: with
                // nextTierIndex 2 and four panels, panels 0 and 1 are purchased, 2 is next and 3
                // is locked.
                data.isLocked = i > factoryUpgradeParameters.nextTierIndex;
                data.isPurchased = i < factoryUpgradeParameters.nextTierIndex;
                data.resourceDescription = _resourceDescriptions.GetDescriptionForType(factoryResourceType);
                // The panel index is passed straight through as the upgrade tier index, so panel i
                // shows the capacity of tier i.
                data.capacity = _cityModel.GetFactoryUpgradeTier(i, factoryResourceType).capacity;
                // Labels are one-based: panel index 0 reads as tier 1.
                data.tier = i + 1;
                UpgradeFactoryTierPanel tierPanel = tierPanels[i];
                tierPanel.Configure(data);
            }

            // A new record is made on every Configure. UpgradeRoutine reuses it for the
            // ChooseProduct step and hands it to the upgrade command.
            _hardCurrencyFlowTrackingData = new HardCurrencyFlowTrackingData("upgrade_factory", "city", false, new TierPath(_nodePath));
            // The product id is the zero-based next tier index as text, so it is "2" while the
            // panel for that tier is labelled 3.
            string factoryTierId = factoryUpgradeParameters.nextTierIndex.ToString();
            _hardCurrencyFlowTrackingData.ProductSelected(factoryTierId, 1, factoryUpgradeParameters.upgradePrice);
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Show);
        }

        void HandleUpgradeButtonClicked()
        {
            StartCoroutine(UpgradeRoutine());
        }

        IEnumerator UpgradeRoutine()
        {
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.ChooseProduct);
            UpgradeFactoryCommand upgradeFactoryCommand = _commandFactory.Get<UpgradeFactoryCommand>();
            upgradeFactoryCommand.Configure(_hardCurrencyFlowTrackingData);
            yield return upgradeFactoryCommand.ExecuteAsync(_nodePath);

            // When the command fails, no sound plays and the dialog stays open.
            if (upgradeFactoryCommand.WasSuccessful)
            {
                _commandFactory.Get<application.PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_SUCCESFULL ,  true);
                Dismiss(BuildResult.Upgraded());
            }
        }
    }

}
