// Stands in for the Alsanor in-app purchase store contract (Alsanor.Services.InAppPurchase): listener, controller and their event data.
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase.Integration;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializedFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(PurchaseFailedEventArgs e);
        void OnPurchaseDeferred(string productId);
        void OnLogNativeMessage(LogType type, string message);
    }

    public interface IStoreController
    {
        List<Product> Products { get; }
        void InitiatePurchase(string productId);
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        ExistingPurchasePending,
        UserCancelled,
        PaymentDeclined,
        ProductUnavailable,
        ReceiptInvalid
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public string transactionId;
        public string receiptInBase64;
        public string signature;
        public StoreId storeId;
    }

    public class PurchaseFailedEventArgs
    {
        public Product purchasedProduct;
        public PurchaseFailureReason reason;
        public string message;
    }
}
