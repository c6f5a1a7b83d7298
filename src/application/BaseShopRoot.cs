using System.Collections;
using Alsanor.Services.InAppPurchase;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Base of the shops that sell store products. After injection it shows the products when
    /// the payment service is set up, or the no-connection state otherwise. A bought product
    /// plays the subclass's success animation.
    /// </summary>
    public abstract class BaseShopRoot : AnimatedModalSceneRoot
    {
        [Inject]
        public IPaymentService _paymentService { protected get; set; }

        [Inject]
        public UserDataModel _userDataModel { protected get; set; }

        [Inject]
        public CommandFactory _commandFactory { protected get; set; }

        [Inject]
        public IBlockInputEngine _blockInputEngine { protected get; set; }

        public Camera uiCamera;
        public Button dismissButton;

        protected PaymentFlowTrackingData _flowTrackingData;

        public override void OnPostConstruct()
        {
            base.OnPostConstruct();
            dismissButton.onClick.AddListener(HandleDismissButtonPressed);
            if (_paymentService.IsSetup)
            {
                OnSetupComplete();
            }
            else
            {
                OnNoConnection();
            }
        }

        public void ConfigureFlowTrackingData(PaymentFlowTrackingData flowTrackingData)
        {
            _flowTrackingData = flowTrackingData;
        }

        protected void BuyShopItem(string productId)
        {
            StartCoroutine(BuyShopItemRoutine(productId));
        }

        /// <summary>
        /// Input stays locked until the store has answered. A paid purchase records the dollars
        /// spent and plays the success animation; any failure but a cancel shows the
        /// purchase-failed dialog.
        /// </summary>
        private IEnumerator BuyShopItemRoutine(string productId)
        {
            BlockInputToken lockInputToken = _blockInputEngine.LockInput("Purchase " + productId);
            PaymentOperation operation = _paymentService.BuyProduct(productId, _flowTrackingData);
            while (!operation.hasFinished)
            {
                yield return null;
            }
            _blockInputEngine.UnlockInput(lockInputToken);

            if (operation.wasSuccessful)
            {
                _commandFactory.Get<RecordSpendDollarsCommand>().Execute(_paymentService.GetPriceAmount(productId));
                yield return StartCoroutine(OnPurchaseWasSuccessfulAnimationRoutine(productId));
            }
            else if (operation.failureReason != PurchaseFailureReason.UserCancelled)
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<PurchaseFailedRoot>>().ExecuteAsync();
            }
        }

        public virtual void HandleDismissButtonPressed()
        {
            Dismiss();
        }

        protected abstract void OnSetupComplete();

        protected abstract void OnNoConnection();

        protected abstract IEnumerator OnPurchaseWasSuccessfulAnimationRoutine(string productId);
    }
}
