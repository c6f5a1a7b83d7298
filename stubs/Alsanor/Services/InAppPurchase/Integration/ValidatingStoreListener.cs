// Stands in for the Alsanor in-app purchase integration (Alsanor.Services.InAppPurchase.Integration.ValidatingStoreListener): validates each paid purchase, then has the game apply it.
using System;
using System.Collections.Generic;
using Alsanor.ThreadSafe;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase.Integration
{
    public class ValidatingStoreListener : IStoreListener
    {
        private readonly IStoreListener _listener;
        private readonly Func<Transaction, TransactionValidationResult> _validate;
        private readonly Func<Transaction, bool> _apply;
        private readonly Action<TransactionState, Transaction> _trackState;
        private readonly bool _validateOffMainThread;

        public ValidatingStoreListener(IStoreListener listener, Func<Transaction, TransactionValidationResult> validate,
            Func<Transaction, bool> apply, Action<TransactionState, Transaction> trackState, bool validateOffMainThread)
        {
            _listener = listener;
            _validate = validate;
            _apply = apply;
            _trackState = trackState;
            _validateOffMainThread = validateOffMainThread;
        }

        public void OnInitialized(IStoreController controller)
        {
            _listener.OnInitialized(controller);
        }

        public void OnInitializedFailed(InitializationFailureReason error)
        {
            _listener.OnInitializedFailed(error);
        }

        /// <summary>
        /// A valid purchase is applied and completed; an invalid one fails; one that could not be checked stays pending.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var transaction = new Transaction
            {
                productId = e.purchasedProduct.productId,
                transactionId = e.transactionId,
                trackingData = new Dictionary<string, object>(),
                storeId = e.storeId,
                receiptInBase64 = e.receiptInBase64,
                signature = e.signature
            };
            _trackState(TransactionState.Purchased, transaction);
            if (_validateOffMainThread)
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    TransactionValidationResult result = _validate(transaction);
                    MainThread.Post(() => Finish(e, transaction, result));
                });
                return PurchaseProcessingResult.Pending;
            }
            return Finish(e, transaction, _validate(transaction));
        }

        private PurchaseProcessingResult Finish(PurchaseEventArgs e, Transaction transaction, TransactionValidationResult validation)
        {
            switch (validation)
            {
                case TransactionValidationResult.VALID:
                case TransactionValidationResult.REVALIDATED:
                    _trackState(TransactionState.Validated, transaction);
                    if (!_apply(transaction))
                    {
                        _trackState(TransactionState.NotApplied, transaction);
                        return PurchaseProcessingResult.Pending;
                    }
                    _trackState(TransactionState.Applied, transaction);
                    return _listener.ProcessPurchase(e);
                case TransactionValidationResult.INVALID:
                    _trackState(TransactionState.ValidationFailed, transaction);
                    _listener.OnPurchaseFailed(new PurchaseFailedEventArgs
                    {
                        purchasedProduct = e.purchasedProduct,
                        reason = PurchaseFailureReason.ReceiptInvalid,
                        message = "Receipt validation failed"
                    });
                    return PurchaseProcessingResult.Complete;
                default:
                    _trackState(TransactionState.ValidationUnknown, transaction);
                    return PurchaseProcessingResult.Pending;
            }
        }

        public void OnPurchaseFailed(PurchaseFailedEventArgs e)
        {
            _listener.OnPurchaseFailed(e);
        }

        public void OnPurchaseDeferred(string productId)
        {
            _listener.OnPurchaseDeferred(productId);
        }

        public void OnLogNativeMessage(LogType type, string message)
        {
            _listener.OnLogNativeMessage(type, message);
        }
    }
}
