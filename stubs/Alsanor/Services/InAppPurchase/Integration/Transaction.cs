// Stands in for the Alsanor in-app purchase integration (Alsanor.Services.InAppPurchase.Integration): a paid purchase on its way through validation.
using System.Collections.Generic;

namespace Alsanor.Services.InAppPurchase.Integration
{
    public class Transaction
    {
        public string productId;
        public string transactionId;
        public Dictionary<string, object> trackingData;
        public StoreId storeId;
        public string receiptInBase64;
        public string signature;
    }

    public enum StoreId
    {
        AppleStore,
        GooglePlayStore,
        UnknownStore
    }

    public enum TransactionState
    {
        Purchased,
        Validated,
        ValidationFailed,
        ValidationUnknown,
        Applied,
        NotApplied
    }

    public enum TransactionValidationResult
    {
        VALID,
        INVALID,
        UNKNOWN,
        REVALIDATED
    }

    public static class PlatformProductsFormatter
    {
        /// <summary>
        /// The store product id of a product name: the app's identifier, a dot, the name.
        /// </summary>
        public static string Format(string productName)
        {
            return UnityEngine.Application.identifier + "." + productName;
        }
    }
}
