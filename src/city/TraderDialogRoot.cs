/*
 * A trade-offer dialog for a trader node. It sets the requested resources and coins against
 * rewards of resources, coins and boosts, and picks the action button from what the player owns.
 * UpdateDisplay builds all of this from the node config and the current inventory. It runs on
 * Configure and again after the coin shop closes. Trading runs ProcessTraderDealCommand and
 * dismisses with the net coins, resources and boosts; "show me" dismisses with the missing
 * resource types.
 */
#pragma warning restore 01591
using System;
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city
{
    public class TraderDialogRoot : BaseBuildDialogRoot {
        public Image lightRays;
        public Button closeButton;
        public Button tradeButton;
        public Button showMeButton;
        public Button shopButton;
        public ResourceListPanel requestResourceList;
        public ResourceListPanel rewardsResourceList;

        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CityModel _cityModel { private get; set; }
        [Inject]
        public IResourceDescriptionConfig _resourceDescriptions { private get; set; }
        [Inject]
        public ICoinsShopDescriptionsConfig _coinsShopDescriptionsConfig { private get; set; }
        [Inject]
        public IBoostDescriptionConfig _boostDescriptionConfig { private get; set; }
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        NodePath _nodePath;
        /// <summary>
        /// Rebuilt by every UpdateDisplay from the inventory's missing resources and handed to the
        /// show-me result.
        /// </summary>
        List<Resource.Type> _missingResourceTypes;
        /// <summary>
        /// Stays null for offers that ask no coins. In that case ClaimRoutine skips the
        /// ChooseProduct step and the deal command receives null.
        /// </summary>
        HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;

        public override void OnPostConstruct() {
            closeButton.AddClickListener(HandleCloseButtonClicked);
            tradeButton.AddClickListener(HandleClaimButtonClicked);
            showMeButton.AddClickListener(HandleShowMeButtonClicked);
            shopButton.AddClickListener(HandleShopButtonClicked);
        }

        public override void Configure(NodePath nodePath) {
            _nodePath = nodePath;
            UpdateDisplay();
        }

        /// <summary>
        /// Reads the inventory fresh on every call, so a refresh reflects any resources or coins
        /// gained since the dialog opened.
        /// </summary>
        void UpdateDisplay() {
            TraderNodeConfig traderNodeConfig = _cityModel.cityConfig.GetTraderNodeConfig(_nodePath);
            ResourceCollection requestResourceCollection = traderNodeConfig.GetResourceRequest();
            int coinsRequest = traderNodeConfig.coinsRequest;
            ResourceCollection rewardResourceCollection = traderNodeConfig.GetResourceReward();
            int coinsReward = traderNodeConfig.coinsReward;
            List<Boost> boostRewards = traderNodeConfig.boostRewards;

            ResourceCollection resourcesInInventory = _cityModel.GetResources();
            bool hasRequiredResources = resourcesInInventory.ContainsResourceCollection(requestResourceCollection);
            ResourceCollection missingResources = resourcesInInventory.GetMissingResources(requestResourceCollection);
            _missingResourceTypes = missingResources.GetResources().ConvertAll<Resource.Type>(delegate(Resource resource) {
                return resource.type;
            });

            bool hasEnoughCoins = _userDataModel.GetInventory().GetCoins() >= coinsRequest;

            requestResourceList.UpdateWithResources(requestResourceCollection, _resourceDescriptions, false, _missingResourceTypes);
            
            if (coinsRequest > 0) {
                requestResourceList.PrependCoins(coinsRequest, _coinsShopDescriptionsConfig, !hasEnoughCoins);

                // The null check means the Show step is tracked once per dialog, even though
                // UpdateDisplay runs again after each coin shop visit.
                if (_hardCurrencyFlowTrackingData == null) {
                    _hardCurrencyFlowTrackingData = new HardCurrencyFlowTrackingData("trader_request", "city", false, new TierPath(_nodePath));
                    _hardCurrencyFlowTrackingData.ProductSelected("trader_request", 1, coinsRequest);
                    _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Show);
                }
            }

            rewardsResourceList.UpdateWithResources(rewardResourceCollection, _resourceDescriptions, false, null);
            rewardsResourceList.UpdateWithBoosts(boostRewards, _boostDescriptionConfig);
            if (coinsReward > 0) {
                rewardsResourceList.PrependCoins(coinsReward, _coinsShopDescriptionsConfig, false);
            }

            // Three states result. With all resources and enough coins, the trade button shows and
            // the rays light. With all resources but too few coins, only the shop button shows.
            // Without the resources, only show-me appears, whatever the coins. Example: all
            // resources but 50 of 80 requested coins shows just the shop button.
            lightRays.enabled = hasRequiredResources && hasEnoughCoins;
            tradeButton.gameObject.SetActive(hasRequiredResources && hasEnoughCoins);
            showMeButton.gameObject.SetActive(!hasRequiredResources);
            shopButton.gameObject.SetActive(hasRequiredResources && !hasEnoughCoins);
        }

        void HandleClaimButtonClicked() {
            StartCoroutine(ClaimRoutine());
        }

        void HandleShowMeButtonClicked() {
            Dismiss(BuildResult.ShowMeMissingResources(_missingResourceTypes));
        }

        void HandleShopButtonClicked() {
            // Runs on the injected CoroutineRunner rather than this dialog, so the wait for the
            // shop and the following refresh do not depend on this dialog's object staying active.
            _coroutineRunner.StartRoutine(CoinShopRoutine());
        }

        IEnumerator CoinShopRoutine() {
            yield return _commandFactory.Get<ShowModalDialogCommand<alsanor.spiritbubbles.application.CoinsShopNoTabsRoot>>().ExecuteAsync(null, null);
            // The refresh lets coins bought in the shop switch the shop button over to the trade
            // button.
            UpdateDisplay();
        }

        IEnumerator ClaimRoutine() {
            if (_hardCurrencyFlowTrackingData != null) {
                _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.ChooseProduct);
            }

            ProcessTraderDealCommand command = _commandFactory.Get<ProcessTraderDealCommand>();
            command.Configure(_hardCurrencyFlowTrackingData);
            yield return command.ExecuteAsync(_nodePath);

            // On failure there are no sounds and no dismissal, so the dialog remains open with its
            // current display.
            if (command.WasSuccessful) {
                _commandFactory.Get<application.PlaySoundCommand>().Execute(Sounds.City.TRADER_SUCCESFULL_TRADE, true);
                _commandFactory.Get<application.PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_SUCCESFULL,  true);
                Dismiss(BuildResult.Built(command.netCoins, command.netResources, command.boosts));
            }
        }
    }
}
