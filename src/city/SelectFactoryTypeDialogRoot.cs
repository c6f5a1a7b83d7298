/*
 * A dialog for choosing which resource a new factory at a node will produce. Configure records a
 * funnel "Show" step, then maps the node's resource options onto the prebuilt item slots. Each
 * option gets a slot showing its tier-0 coin price and icons, and unused slots are hidden. Picking
 * an item runs BuildRoutine, which tracks the chosen product and runs BuildFactoryCommand for the
 * node. The dialog dismisses with the built result only on success.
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
    public class SelectFactoryTypeDialogRoot : BaseBuildDialogRoot {
        public Button closeButton;
        public TextMeshProUGUI nameLabel;
        public List<SelectableFactoryItem> selectableFactoryItems = new List<SelectableFactoryItem>();

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CityModel _cityModel { private get; set; }
        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }
        [Inject]
        public IFactoryDescriptionConfig _factoryDescriptions { private get; set; }

        NodePath _nodePath;
        /// <summary>
        /// Created on each Configure and shared by the Show, ChooseProduct and build steps, so all
        /// three report to the same funnel record.
        /// </summary>
        HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;

        public override void OnPostConstruct() {
            closeButton.AddClickListener(HandleCloseButtonClicked);
        }

        public override void Configure(NodePath nodePath) {
            _nodePath = nodePath;

            _hardCurrencyFlowTrackingData = new HardCurrencyFlowTrackingData("build_factory", "city", false, new TierPath(nodePath));
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Show);

            FactoryNodeConfig factoryNodeConfig = _cityModel.cityConfig.GetFactoryNodeConfig(_nodePath);
            // Slots beyond the option count are hidden, and options beyond the slot count are
            // never shown. Example: with 4 slots and 3 options, slots 0 to 2 show options and slot
            // 3 is hidden.
            for (int i = 0; i < selectableFactoryItems.Count; i++) {
                if (i < factoryNodeConfig.resourceOptions.Count) {
                    SelectableFactoryItem factoryItem = selectableFactoryItems[i];
                    factoryItem.gameObject.SetActive(true);
                    Resource.Type resourceType = factoryNodeConfig.resourceOptions[i];
                    Sprite resourceSprite = _resourceDescriptions.GetDescriptionForType(resourceType).icon;
                    Sprite factorySprite = _factoryDescriptions.GetDescriptionForType(resourceType).buildingSprite;
                    // The price comes from upgrade tier index 0. BuildRoutine reads the same tier,
                    // so the displayed price and the tracked price agree.
                    int price = _cityModel.GetFactoryUpgradeTier(0, resourceType).priceCoins;
                    factoryItem.Configure(price, resourceSprite, factorySprite, resourceType);
                    // Removing the handler first keeps a repeated Configure from stacking a second
                    // subscription, which would start BuildRoutine twice per click.
                    factoryItem.onBuildSignal.RemoveListener(HandleBuildButtonClicked);
                    factoryItem.onBuildSignal.AddListener(HandleBuildButtonClicked);
                }
                else {
                    selectableFactoryItems[i].gameObject.SetActive(false);
                }
            }

            nameLabel.text = L.Format(LocaKeys.CITY_chose_your_factory);
        }

        void HandleBuildButtonClicked(Resource.Type type) {
            StartCoroutine(BuildRoutine(type));
        }

        /// <summary>
        /// Uses the node stored by Configure and the current funnel record, so it relies on
        /// Configure having run for this dialog.
        /// </summary>
        IEnumerator BuildRoutine(Resource.Type type) {
            int price = _cityModel.GetFactoryUpgradeTier(0, type).priceCoins;
            _hardCurrencyFlowTrackingData.ProductSelected(type.ToString(), 1, price);
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.ChooseProduct);
            BuildFactoryCommand command = _commandFactory.Get<BuildFactoryCommand>();
            command.Configure(type, true, _hardCurrencyFlowTrackingData);
            yield return command.ExecuteAsync(_nodePath);

            // When the command fails, nothing is dismissed and the dialog stays open, so another
            // option can be picked or the dialog closed.
            if (command.WasSuccessful) {
                Dismiss(BuildResult.Built(command.netCoins, command.netResources));
            }
        }
    }
}
