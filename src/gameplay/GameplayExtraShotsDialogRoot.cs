/*
 * Modal dialog that offers extra-shot packages during gameplay and ends with BuyPackage or Cancel.
 * After construction it wires the panel's cancel and package signals and the buy-coins button,
 * shows the player's coins and tracks the Show funnel step; the caller fills the panel through
 * ConfigureExtraShotsPanel. Choosing a package pauses gameplay, tracks the choice and spends coins
 * asynchronously. On success it records statistics, queues the package's bubbles as extra shots
 * and dismisses. The buy-coins button opens the coins shop under the same kind of pause.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.gameplay
{
    public class GameplayExtraShotsDialogRoot : AnimatedModalSceneRoot<GameplayExtraShotsDialogRoot.Result>
    {
        public enum Result
        {
            BuyPackage, 
            Cancel
        }
        
        public struct ExtraShotsPanelConfig
        {
            public PackageConfig[] packages;
        }
        
        /// <summary>
        /// packageName is the tracked item name, colors become queued bubbles in their order, and
        /// price is the number of coins spent.
        /// </summary>
        public struct PackageConfig
        {
            public string packageName;
            public BubbleColor[] colors;
            public int price;
        }
        
        public ExtraShotsPanel extraShotsPanel;
        public BuyCoinsButton buyCoinsButton;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject]
        public UserDataModel _userDataModel { private get; set; }
        [Inject]
        public LevelModel _levelModel { private get; set; }
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public override bool RequiresDarkBackground => false;

        /// <summary>
        /// A single record is created in OnPostConstruct and used for the show, product choice,
        /// spend and coins-shop steps, so all of them belong to one funnel.
        /// </summary>
        private HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;
        
        public override void OnPostConstruct()
        {
            extraShotsPanel.cancelSignal.AddListener(HandleExtraShotsPanelCancel);
            extraShotsPanel.packageSelectedSignal.AddListener(HandleExtraShotsPanelPackageSelected);
            
            buyCoinsButton.buyButtonPressedSignal.AddListener(HandleBuyCoinsButtonPressed);
            buyCoinsButton.coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());
            
            _hardCurrencyFlowTrackingData = new HardCurrencyFlowTrackingData("extra_shots", "game", true);
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Show);
        }
        
        protected override bool HandleBackButton()
        {
            // The back button dismisses with Cancel, the same as the cancel button.
            HandleExtraShotsPanelCancel();
            return true;
        }

        private void HandleExtraShotsPanelPackageSelected(PackageConfig packageConfig)
        {
            // This runs on the injected runner, while buying coins uses this component's
            // StartCoroutine; a coroutine started on a component stops if its GameObject is
            // deactivated or destroyed.
            _coroutineRunner.StartRoutine(BuyPackageRoutine(packageConfig));
        }
        
        private void HandleExtraShotsPanelCancel()
        {
            Dismiss(Result.Cancel);
        }
        
        public void ConfigureExtraShotsPanel(ExtraShotsPanelConfig panelConfig)
        {
            extraShotsPanel.Configure(panelConfig);
        }
        
        private void HandleBuyCoinsButtonPressed()
        {
            StartCoroutine(BuyCoinsRoutine());
        }

        private IEnumerator BuyPackageRoutine(PackageConfig packageConfig)
        {
            // This pause is paired with the removal at the end of the routine, which runs once the
            // spend has finished, whatever its outcome.
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);

            string itemName = packageConfig.packageName;
            
            _hardCurrencyFlowTrackingData.ProductSelected(itemName, 1, packageConfig.price);
            _commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.ChooseProduct);
            SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
            // The routine waits for the spend to complete; if it fails, the dialog stays open and
            // only the pause is removed.
            yield return spendCoinsCommand.ExecuteAsync(packageConfig.price, _hardCurrencyFlowTrackingData);
            if (spendCoinsCommand.WasSuccessful)
            {
                _commandFactory.Get<AddCoinsSpentToGameStatisticsCommand>().Execute(packageConfig.price);
                // The bubbles are queued before Dismiss, so they are already queued when the
                // dialog reports BuyPackage.
                EnqueuePackage(packageConfig);
                Dismiss(Result.BuyPackage);
            }
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);
        }
        
        private IEnumerator BuyCoinsRoutine()
        {
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);

            // The shop receives a tracking object built from this dialog's record.
            PaymentFlowTrackingData flowTrackingData = new PaymentFlowTrackingData(_hardCurrencyFlowTrackingData, false);
            
            // Gameplay stays paused until the shop command completes.
            yield return _commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(flowTrackingData, true);
            
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);
        }

        private void EnqueuePackage(PackageConfig package)
        {
            // One CannonBubbleData per color, in the package's order.
            var bubbles = new List<CannonBubbleData>();
            foreach (BubbleColor color in package.colors)
            {
                bubbles.Add(new CannonBubbleData {color = color});
            }
            _gameplayNoAllocCommands.EnqueueExtraShotsCommand.Execute(bubbles);
        }

        /// <summary>
        /// Open: fades in from zero and slides up from -500 over 0.3 seconds, with the open sound
        /// at the start. SetUpdate(true) makes the tween ignore the time scale, so it still plays
        /// while the game is paused.
        /// </summary>
        protected override Sequence CreateOpenSequence ()
        {
            return DOTween.Sequence ()
                .SetRecyclable (true)
                .SetAutoKill (true)
                .SetUpdate (true)
                .Insert(0f, canvasGroup.DOFade(0f,0.3f).From())
                .Insert (0, canvasGroup.transform.DOLocalMoveY (-500f, 0.3f).From ())
                .InsertCallback (0,
                                 () => {
                                     AudioEngine.Instance.PlaySFX (Sounds.UI.MENU_OPEN);
                                 });
        }

        /// <summary>
        /// Close: fades out and slides down to -500 over 0.2 seconds.
        /// </summary>
        protected override Sequence CreateCloseSequence ()
        {
            return DOTween.Sequence ()
                .SetRecyclable (true)
                .SetAutoKill (true)
                .SetUpdate (true)
                .Insert(0f, canvasGroup.DOFade(0f, 0.2f))
                .Insert (0f, canvasGroup.transform.DOLocalMoveY (-500f, 0.2f));
        }

        /// <summary>
        /// Suspend: input is turned off at time zero while the dialog fades and slides away over
        /// 0.1 seconds.
        /// </summary>
        protected override Sequence CreateSuspendSequence ()
        {
            return DOTween.Sequence ()
                .SetRecyclable (true)
                .SetAutoKill (true)
                .SetUpdate(true)
                .Insert (0f, canvasGroup.DOFade (0f, 0.1f))
                .Insert (0f, canvasGroup.transform.DOLocalMoveY (-500f, 0.1f))
                .InsertCallback(0f, (() =>
                {
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }));
        }

        /// <summary>
        /// Resume: after a 0.2 second delay the dialog fades and slides back over 0.1 seconds, and
        /// input returns at 0.3 seconds, when the motion ends.
        /// </summary>
        protected override Sequence CreateResumeSequence ()
        {
            return DOTween.Sequence ()
                .SetRecyclable (true)
                .SetAutoKill (true)
                .SetUpdate(true)
                .Insert (0.2f, canvasGroup.DOFade (1f, 0.1f))
                .Insert (0.2f, canvasGroup.transform.DOLocalMoveY (0f, 0.1f))
                .InsertCallback(0.3f, (() =>
                {
                    canvasGroup.interactable = true;
                    canvasGroup.blocksRaycasts = true;
                }));
        }
    }
}
