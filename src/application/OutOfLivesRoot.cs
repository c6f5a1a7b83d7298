/*
 * Runs the out-of-lives screen, a shop root that offers several ways back to full lives: a refill
 * paid in coins, an extended-lives store product, a rewarded video, and a link to the coins shop.
 * OnPostConstruct reads prices and limits from config, wires the buttons and starts the lives
 * display. The base class then calls OnSetupComplete or OnNoConnection, which decides whether the
 * extended-lives panel shows. Refills and extended-lives purchases end in a flying-hearts
 * animation that locks input while the lives label counts up. The refill, coins and video paths
 * reuse the tracking data built in ConfigureLocationForTracking.
 */
using DG.Tweening;
using Alsanor.Services.InAppPurchase;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class OutOfLivesRoot : BaseShopRoot
    {
        public BuyCoinsButton buyCoinsButton;

        public TextMeshProUGUI refillPriceLabel;
        public Button refillLivesButton;
        public TextMeshProUGUI numberOfHeartsLabel;
        public GameObject livesBGPanel;
        public LivesInfoElement livesCountAndTimer;
        public Transform heartImagePosition;
        public Sprite heartSprite;

        [UnityEngine.HeaderAttribute("Extend Lives")]
        public GameObject buyExtendedLivesPanel;

        public Button buyExtendedLivesButton;
        public TextMeshProUGUI extendedLivesButtonLabel;
        public Text extendedLivesButtonPriceLabel;
        public Transform extendedLivesImagePosition;

        [UnityEngine.HeaderAttribute("Watch Video")]
        public GameObject watchVideoPanel;

        public Button watchVideoButton;
        public GameObject videosAvailablePanel;
        public GameObject videosAvailableButtonLabel;
        public GameObject videosNotAvailablePanel;

        /// <summary>
        /// Coin price of a refill, read once in OnPostConstruct and used for both the price label
        /// and the spend.
        /// </summary>
        private int _refillCost;
        
        private bool _inGameplay;
        private string _flowForTracking;
        private TierPath _locationInCity;
        private HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;
        
        [Inject] public ConfigService _configService { private get; set; }
        [Inject] public FeatureFlags _featureFlags { private get; set; }
        [Inject] public IVideoAdsService _videoAdsService { private get; set; }
        [Inject] public AuxEnginesHolder _auxEnginesHolder { private get; set; }

        /// <summary>
        /// Handle of the running watch-video poll, kept so that a new poll or a video press can
        /// stop the old one first.
        /// </summary>
        private Coroutine _updateWatchVideoButtonRoutine;

        /// <summary>
        /// Builds the screen's tracking data from these values and tracks Show. It is called once,
        /// before the screen opens.
        /// </summary>
        public void ConfigureLocationForTracking(bool inGameplay, string flowForTracking, TierPath locationInCity)
        {
            _inGameplay = inGameplay;
            _flowForTracking = flowForTracking;
            _locationInCity = locationInCity;

            _hardCurrencyFlowTrackingData =
                new HardCurrencyFlowTrackingData("refill_lives", _flowForTracking, _inGameplay, _locationInCity);
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(
                _hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Show);
        }
        
        /// <summary>
        /// The maximum is computed by LivesConfig from the player's current lives model, so it is
        /// read again each time instead of being cached.
        /// </summary>
        private int GetLivesMax()
        {
            var livesModel = _userDataModel.GetInventory().GetLivesModel();
            int livesMax = _configService.GetConfig<LivesConfig>().GetLivesMax(livesModel);
            return livesMax;
        }

        private bool GetHasBoughtExtendedLives()
        {
            var livesModel = _userDataModel.GetInventory().GetLivesModel();
            
            return livesModel.GetHasBoughtExtendedLives();
        }
        
        public override void OnPostConstruct()
        {
            base.OnPostConstruct();

            LivesShopConfig livesShopConfig = _configService.GetConfig<LivesShopConfig>();
            _refillCost = livesShopConfig.refillCost;
            var livesMax = GetLivesMax();

            refillLivesButton.AddClickListener(HandleRefillLivesButtonPressed);
            buyCoinsButton.coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());
            buyCoinsButton.buyButtonPressedSignal.AddListener(HandleCoinsButtonPressed);

            refillPriceLabel.text = L.FormatNumber(_refillCost);
            numberOfHeartsLabel.text = L.Format(LocaKeys.GENERAL_x_label, livesMax);

            livesCountAndTimer.SetupWithUserInventory(_userDataModel.GetInventory(),
                _configService.GetConfig<LivesConfig>());

            buyExtendedLivesButton.AddClickListener(HandleExtendedLivesButtonPressed);
            
            watchVideoButton.AddClickListener(HandleWatchVideoButtonPressed);
            SetupWatchVideoPanel();
        }

        protected override void OnNoConnection()
        {
            SetExtendedLivesPanelActive(false);
        }

        protected override void OnSetupComplete()
        {
            SetupExtendedLivesPanel();
        }

        private void HandleRefillLivesButtonPressed()
        {
            StartCoroutine(RefillLivesRoutine());
        }

        private IEnumerator RefillLivesRoutine()
        {
            // The refill is recorded as one item at _refillCost before the spend, so this funnel
            // step is tracked even if the spend fails.
            _hardCurrencyFlowTrackingData.ProductSelected("refill_lives", 1, _refillCost);
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData,
                HardCurrencyFunnelStep.ChooseProduct);

            var livesMax = GetLivesMax();

            var spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
            yield return spendCoinsCommand.ExecuteAsync(_refillCost, _hardCurrencyFlowTrackingData);

            // If the spend fails, nothing more happens and the screen stays open.
            if (spendCoinsCommand.WasSuccessful)
            {
                // Adds livesMax lives, one command each, all stamped with the current UTC time.
                // The count does not depend on how many lives the player already has.
                for (int i = 0; i < livesMax; i++)
                {
                    _commandFactory.Get<AddLiveCommand>().Execute(DateTime.UtcNow);
                }

                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.LIVES_REFILLED);

                // For a refill, the hearts fly from the refill heart image and carry no particles.
                Vector2 origin = uiCamera.WorldToScreenPoint(heartImagePosition.transform.position);
                yield return PlayFlyingHeartAnimationSequence(origin, false);

                // The confirmation modal opens only after the heart animation coroutine has
                // finished.
                DismissOnResume();
                yield return _commandFactory.Get<ShowModalDialogCommand<LivesRefilledRoot>>().ExecuteAsync(null);
            }
        }
        
        private void HandleCoinsButtonPressed()
        {
            var flowTrackingData = new PaymentFlowTrackingData(_hardCurrencyFlowTrackingData, false);
            _commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(flowTrackingData);
        }

        private void SetupExtendedLivesPanel()
        {
            // The panel shows only when the store returns the product, the feature flag is on and
            // the player has not bought extended lives. Otherwise the plain lives background
            // stays.
            var extendedLivesProduct = _paymentService.GetExtendedLivesProduct();

            if (extendedLivesProduct != null && _featureFlags.purchaseExtendedLives && !GetHasBoughtExtendedLives())
            {
                SetExtendedLivesPanelActive(true);

                var extendedLivesMax = _configService.GetConfig<LivesConfig>().extendedLivesMax;
                extendedLivesButtonLabel.text = L.Format(LocaKeys.SHOP_extended_lives_in_out_of_lives, extendedLivesMax);
                extendedLivesButtonPriceLabel.text = extendedLivesProduct.priceText;
            }
            else
            {
                SetExtendedLivesPanelActive(false);
            }
        }

        /// <summary>
        /// The extended-lives panel and the lives background alternate, so exactly one of them is
        /// active.
        /// </summary>
        private void SetExtendedLivesPanelActive(bool active)
        {
            buyExtendedLivesPanel.SetActive(active);
            livesBGPanel.SetActive(!active);
        }

        private void HandleExtendedLivesButtonPressed()
        {
            var trackingData = new PaymentFlowTrackingData(_hardCurrencyFlowTrackingData, true);
            // The tracking data, flagged true for this product, is handed to the base class before
            // the purchase starts.
            ConfigureFlowTrackingData(trackingData);
            Product extendedLivesProduct = _paymentService.GetExtendedLivesProduct();
            BuyShopItem(extendedLivesProduct.productId);
        }

        protected override IEnumerator OnPurchaseWasSuccessfulAnimationRoutine(string productId)
        {
            // Unlike a refill, these hearts start at the extended-lives image and fly with
            // particles.
            Vector2 origin = uiCamera.WorldToScreenPoint(extendedLivesImagePosition.transform.position);
            yield return PlayFlyingHeartAnimationSequence(origin, true);
        }

        private void SetupWatchVideoPanel()
        {
            var config = _configService.GetConfig<VideoAdsConfig>();
            TierPath tierPath = _userDataModel.progress.GetMaxTierPath();
            
            // Example: with requiredLevelsBeaten of 10, a player at city 1 level 9 gets no panel
            // and one at level 10 does. Any player past city 1 gets it regardless of level.
            bool isEnabled =
                _featureFlags.videoAds &&
                config.livesRefill.isEnabled &&
                (tierPath.City > 1 || tierPath.Level >= config.livesRefill.requiredLevelsBeaten);

            if (isEnabled)
            {
                watchVideoPanel.SetActive(true);
                UpdateWatchVideoButton();
            }
            else
            {
                watchVideoPanel.SetActive(false);
            }
        }

        /// <summary>
        /// An earlier poll is stopped first, so only one poll loop is ever running.
        /// </summary>
        private void UpdateWatchVideoButton()
        {
            if (_updateWatchVideoButtonRoutine != null)
            {
                StopCoroutine(_updateWatchVideoButtonRoutine);
            }
            
            _updateWatchVideoButtonRoutine = StartCoroutine(UpdateWatchVideoButtonRoutine());
        }
        
        /// <summary>
        /// Polls the video ad state every 0.3 s of real time by restarting itself through
        /// UpdateWatchVideoButton, so the button follows availability while the screen is open.
        /// Both panels are hidden first, so only the one for the current state shows.
        /// </summary>
        private IEnumerator UpdateWatchVideoButtonRoutine()
        {
            videosAvailablePanel.SetActive(false);
            videosNotAvailablePanel.SetActive(false);
            
            var state = _videoAdsService.GetState();
            switch (state)
            {
                case VideoAdsService.State.OffersAvailable:
                {
                    watchVideoButton.interactable = true;
                    videosAvailableButtonLabel.SetActive(true);
                    videosAvailablePanel.SetActive(true);
                    break;
                }
                
                // Any state other than OffersAvailable disables the button.
                default:
                {
                    watchVideoButton.interactable = false;
                    videosNotAvailablePanel.SetActive(true);
                    break;
                }
            }

            yield return new WaitForSecondsRealtime(0.3f);
            UpdateWatchVideoButton();
        }

        private void HandleWatchVideoButtonPressed()
        {
            StartCoroutine(HandleWatchVideoButtonRoutine());
        }

        private IEnumerator HandleWatchVideoButtonRoutine()
        {
            // The poll is stopped so it cannot re-enable the button while the ad plays.
            if (_updateWatchVideoButtonRoutine != null)
            {
                StopCoroutine(_updateWatchVideoButtonRoutine);
            }
            
            watchVideoButton.interactable = false;
            videosAvailableButtonLabel.SetActive(false);
            
            const string trigger = "out_of_lives";
            var showVideoAdCommand = _commandFactory.Get<ShowVideoAdCommand>();
            yield return showVideoAdCommand.ExecuteAsync(trigger, _inGameplay);
            var result = showVideoAdCommand.Result;

            // On success, the screen is set to close on resume and a confirmation dialog is shown.
            // Any other result restarts polling so the button reflects availability again.
            switch (result)
            {
                case ShowVideoAdCommand.ShowResult.Success:
                {
                    DismissOnResume();
                    
                    _commandFactory.Get<TrackHardCurrencyFunnelCommand>()
                        .Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.WatchVideo);
                    
                    yield return _commandFactory.Get<ShowModalDialogCommand<VideoAdSuccessfulRoot>>()
                        .ExecuteAsync(root =>
                        {
                            root.Configure(L.Format(LocaKeys.SHOP_video_ad_successful_life_refilled));
                        });
                    
                    break;
                }

                default:
                {
                    UpdateWatchVideoButton();
                    break;
                }
            }
        }

        public override void HandleDismissButtonPressed()
        {
            // The interstitial command runs before each dismiss made through this button.
            _commandFactory.Get<ShowAlsanorNetInterstitialCommand>().Execute();
            Dismiss();
        }

        private Coroutine PlayFlyingHeartAnimationSequence(Vector2 origin, bool withParticles)
        {
            return StartCoroutine(FlyingHeartAnimationSequenceRoutine(origin, withParticles));
        }
        
        private IEnumerator FlyingHeartAnimationSequenceRoutine(Vector2 origin, bool withParticles)
        {
            // Input stays locked from the first frame until the tween sequence completes, so taps
            // cannot land during the animation.
            var lockInputToken = _blockInputEngine.LockInput("Animated hearts");
            yield return CreateFlyingHeartAnimationSequence(origin, withParticles).WaitForCompletion();
            _blockInputEngine.UnlockInput(lockInputToken);
        }

        private Sequence CreateFlyingHeartAnimationSequence(Vector2 origin, bool withParticles)
        {
            var livesMax = GetLivesMax();
            
            // The hearts fly toward the screen position of the lives count label.
            Vector3 heartPosition = uiCamera.WorldToScreenPoint(livesCountAndTimer.amountLabel.transform.position);
            
            Sequence animationSequence = _auxEnginesHolder.flyingIconOverlayEngine.AnimateCurveFlyingIconsSequence(
                livesMax, origin, heartPosition, heartSprite, true, withParticles);
            // The count-up uses the sequence's full duration, loops included. Example: 5 hearts
            // over a 1 s sequence update the label every 0.2 s and reach 5 at 0.8 s.
            livesCountAndTimer.AnimateLivesOverTime(livesMax, animationSequence.Duration(true));
            return animationSequence;
        }
    }
}
