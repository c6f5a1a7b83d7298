/*
 * Shop screen root that joins the coins, extras and boosts tabs to the payment service held by the
 * base shop root. On construction it binds the coin label to the inventory, fills the boost tab,
 * subscribes to each tab's buy signal and opens the coins tab. When the base reports setup
 * complete or no connection, it fills or disables the coin and extras tabs. Coin and
 * extended-lives purchases both go through BuyShopItem, while boost purchases open a modal dialog
 * that can send the player back to the coins tab. After a successful coin purchase, coin icons fly
 * from the bought entry to the buy-coins button.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using Alsanor.Services.InAppPurchase;

namespace alsanor.spiritbubbles.application
{
    public class TabbedShopRoot : BaseShopRoot
    {
        public CoinsShopTab coinShopTab;
        
        public ExtrasShopTab extrasShopTab;
        
        public BoostsShopTab boostShopTab;

        public TabsPanel tabs;

        [Inject]
        public ICoinsShopDescriptionsConfig _coinsShopDescriptionsConfig { private get; set; }
        
        [Inject]
        public IBoostDescriptionConfig _boostDescriptionConfig { private get; set; }        

        [Inject]
        public ConfigService _configService { private get; set; }

        [Inject]
        public AuxEnginesHolder _auxScenesHolder { private get; set; }

        public override void OnPostConstruct()
        {
            base.OnPostConstruct();
            coinShopTab.buyCoinsButton.coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());
            SetupBoostShop();
            AddListeners();
            // The coins tab is the one shown first each time the shop is constructed.
            tabs.ShowCoinsTab();
        }

        private void AddListeners()
        {
            coinShopTab.onBuyCoinsSignal.AddListener(HandleBuyCoinsButtonPressed);
            extrasShopTab.onBuyExtendedLivesSignal.AddListener(HandlePurchaseExtendedLivesPressed);
            boostShopTab.onBuyBoostSignal.AddListener(HandleBuyBoostButtonPressed);
        }

        protected override IEnumerator OnPurchaseWasSuccessfulAnimationRoutine(string productId)
        {
            List<CoinsProductAndConfigEntry> coinProducts = _paymentService.GetCoinProducts();
            // Only coin products match, so Find returns null for other purchases such as extended
            // lives, and those finish without an animation.
            CoinsProductAndConfigEntry coinProduct = coinProducts.Find((p) => { return p.configEntry.ProductId == productId; });
            if (coinProduct != null)
            {
                // 1) calculate coins that were bought
                int totalCoins = coinProduct.configEntry.CalculateTotalCoins();

                // 2) get star flow animation from productId to coinbutton
                UnityEngine.Vector2 coinShopEntryPosition = coinShopTab.GetPositionOfCoinShopEntry(productId);
                UnityEngine.Vector2 coinsButtonPosition = coinShopTab.GetCoinButtonScreenPosition();

                // The number of icons passed in is totalCoins, and the icons use the coin tab's
                // sprite.
                DG.Tweening.Sequence animationSequence = _auxScenesHolder.flyingIconOverlayEngine.AnimateCurveFlyingIconsSequence(totalCoins,
                    coinShopEntryPosition, coinsButtonPosition, coinShopTab.coinSprite, true, true);

                // 3) run same animation from shop backend
                yield return coinShopTab.AnimateCoins(productId, totalCoins, animationSequence);
            }
        }

        protected override void OnNoConnection()
        {
            // The extras tab shows coming soon instead when its feature flag is off.
            coinShopTab.DisplayNoConnectionMessage();
            extrasShopTab.DisplayNoConnectionMessage();
        }

        protected override void OnSetupComplete()
        {
            // Both labels are hidden first; SetUpProducts can show the extras label again when the
            // flag is off or no product is returned.
            coinShopTab.ShowDisabledLabel(false);
            extrasShopTab.ShowDisabledLabel(false);

            List<CoinsProductAndConfigEntry> products = _paymentService.GetCoinProducts();
            coinShopTab.SetUpCoinProducts(products, _coinsShopDescriptionsConfig);

            // Extended lives product
            Product extendedLivesProduct = _paymentService.GetExtendedLivesProduct();
            // This owned state decides whether the extras element is shown as already bought.
            bool hasBoughtExtendedLives = _userDataModel.GetInventory().GetLivesModel().GetHasBoughtExtendedLives();
            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            ExtrasShopTab.ExtendedLivesShopListElementData shopListElementData = new ExtrasShopTab.ExtendedLivesShopListElementData
            {
                product = extendedLivesProduct,
                alreadyBought = hasBoughtExtendedLives,
                normalMaxLives = livesConfig.livesMax,
                extendedMaxLives = livesConfig.extendedLivesMax
            };
            extrasShopTab.SetUpProducts(shopListElementData);
        }

        private void HandleBuyCoinsButtonPressed(string productId)
        {
            BuyShopItem(productId);
        }

        private void HandlePurchaseExtendedLivesPressed()
        {
            // Guards against a second purchase of an upgrade the player already owns.
            if(_userDataModel.GetInventory().GetLivesModel().GetHasBoughtExtendedLives())
            {
                SBDebug.LogWarning("Pressed extra lives button despite already owned");
                return;
            }

            // Tracking data is configured before BuyShopItem starts the purchase.
            PaymentFlowTrackingData flowTrackingData = new PaymentFlowTrackingData(_flowTrackingData.hardCurrencyFlowTrackingData, true);
            ConfigureFlowTrackingData(flowTrackingData);
            string productId = _paymentService.GetExtendedLivesProduct().productId;
            BuyShopItem(productId);
        }
        
        private void SetupBoostShop()
        {
            List<BoostProductInfo> boostProductInfos = new List<BoostProductInfo>();
            // One info entry is built per boost type in BOOST_TYPES, in that order.
            foreach(BoostType boostType in BoostTypeHelper.BOOST_TYPES)
            {
                BoostProductInfo info = new BoostProductInfo();
                info.boostType = boostType;
                string feature = UnlockableFeatures.GetFeatureForBoost(boostType);
                info.isUnlocked = _userDataModel.progress.IsFeatureUnlocked(feature);
                // Only locked boosts get an unlock level; unlocked ones keep the field's default
                // value.
                if(!info.isUnlocked)
                {
                    info.unlockLevel = _commandFactory.Get<GetBoostUnlockLevelCommand>().Execute(info.boostType).level;
                }

                boostProductInfos.Add(info);
            }

            boostShopTab.SetUpBoostProducts(boostProductInfos, _boostDescriptionConfig);
        }

        private void HandleBuyBoostButtonPressed(BoostType boostType)
        {
            // Runs as a coroutine because the dialog's outcome is known only after it closes.
            StartCoroutine(ShowPurchaseDialog(boostType));
        }

        private IEnumerator ShowPurchaseDialog(BoostType boostType)
        {
            ShowModalDialogCommand<BoostShopDialogRoot, BoostShopDialogRoot.UserAction> dialogCommand = _commandFactory.Get<ShowModalDialogCommand<BoostShopDialogRoot, BoostShopDialogRoot.UserAction>>();
            yield return dialogCommand.ExecuteAsync(
                root => { root.SetupWithExistingTrackingFlow(boostType, false, _flowTrackingData.hardCurrencyFlowTrackingData); });

            // Any other dialog outcome leaves the current tab shown.
            if(dialogCommand.UserAction == BoostShopDialogRoot.UserAction.BuyCoins)
            {
                tabs.ShowCoinsTab();
            }
        }
    }
}
