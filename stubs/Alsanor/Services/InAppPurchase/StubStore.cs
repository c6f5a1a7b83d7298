// Stands in for the platform store behind Alsanor in-app purchases: it offers the products asked for, priced from the store's catalogue (StreamingAssets/StoreCatalogue.json, or the stub-store configuration when the game gives one), answers every purchase unpaid, and pays only when a test asks it to.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Alsanor.Services.InAppPurchase.Configuration;
using Alsanor.Services.InAppPurchase.Integration;
using Alsanor.ThreadSafe;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase
{
    public class StubStore : IStoreController
    {
        private static readonly HashSet<string> _paidReceipts = new HashSet<string>();
        private static bool _payNextPurchase;

        private readonly IStoreListener _listener;
        private readonly ConfigurationBuilder _builder;

        public List<Product> Products { get; private set; }

        /// <summary>
        /// Test only: the next purchase is paid instead of declined.
        /// </summary>
        public static void PayNextPurchase()
        {
            _payNextPurchase = true;
        }

        internal StubStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            _listener = listener;
            _builder = builder;
        }

        internal void Initialize()
        {
            Products = new List<Product>();
            List<Product> pricedProducts = _builder.IsStubStoreConfigured ? _builder.Configure<IStubStoreConfiguration>().Products : Catalogue();
            foreach (string productId in _builder.ProductIds)
            {
                Product priced = pricedProducts.Find(p => p.productId == productId);
                Products.Add(priced ?? new Product { productId = productId, priceText = string.Empty, currencyCode = string.Empty });
            }
            Log("initialised with " + Products.Count + " products");
            MainThread.Post(() =>
            {
                if (Products.Count == 0)
                {
                    _listener.OnInitializedFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    _listener.OnInitialized(this);
                }
            });
        }

        /// <summary>
        /// The answer comes in the next frame.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            Product product = Products.Find(p => p.productId == productId);
            bool isPaid = _payNextPurchase && product != null;
            _payNextPurchase = false;
            MainThread.Post(() =>
            {
                if (product == null)
                {
                    Fail(null, PurchaseFailureReason.ProductUnavailable, "No product " + productId);
                }
                else if (!isPaid)
                {
                    Fail(product, PurchaseFailureReason.PaymentDeclined, "The billing stand-in takes no payment");
                }
                else
                {
                    Deliver(product);
                }
            });
        }

        internal static bool IsPaidReceipt(string receiptInBase64)
        {
            return receiptInBase64 != null && _paidReceipts.Contains(receiptInBase64);
        }

        internal static bool IsPaidReceipt(string receiptInBase64, string transactionId)
        {
            return IsPaidReceipt(receiptInBase64) && ReadReceipt(receiptInBase64).transactionId == transactionId;
        }

        internal static bool IsSignatureOf(string receiptInBase64, string signature)
        {
            return signature == Sign(receiptInBase64);
        }

        private void Deliver(Product product)
        {
            var receipt = new Receipt { productId = product.productId, transactionId = Guid.NewGuid().ToString("N") };
            string receiptInBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(LitJSON.JsonMapper.ToJson(receipt)));
            _paidReceipts.Add(receiptInBase64);
            Log("paid " + product.productId + " in transaction " + receipt.transactionId);
            var purchase = new PurchaseEventArgs
            {
                purchasedProduct = product,
                transactionId = receipt.transactionId,
                receiptInBase64 = receiptInBase64,
                signature = Sign(receiptInBase64),
                storeId = StoreIdOfPlatform()
            };
            _listener.ProcessPurchase(purchase);
        }

        private void Fail(Product product, PurchaseFailureReason reason, string message)
        {
            Log("purchase failed: " + reason + " " + message);
            _listener.OnPurchaseFailed(new PurchaseFailedEventArgs { purchasedProduct = product, reason = reason, message = message });
        }

        private StoreId StoreIdOfPlatform()
        {
            if (_builder.IsStubStoreConfigured)
            {
                return StoreId.UnknownStore;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                return StoreId.GooglePlayStore;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return StoreId.AppleStore;
            }
            return StoreId.UnknownStore;
        }

        private static List<Product> Catalogue()
        {
            string path = System.IO.Path.Combine(Application.streamingAssetsPath, "StoreCatalogue.json");
            return System.IO.File.Exists(path) ? LitJSON.JsonMapper.ToObject<List<Product>>(System.IO.File.ReadAllText(path)) : new List<Product>();
        }

        private static Receipt ReadReceipt(string receiptInBase64)
        {
            return LitJSON.JsonMapper.ToObject<Receipt>(Encoding.UTF8.GetString(Convert.FromBase64String(receiptInBase64)));
        }

        /// <summary>
        /// The signature is an unkeyed SHA-256 hash of the Base64 receipt text, which differs from
        /// Google Play, where purchase data is signed with RSA using the app's key pair. Receipts
        /// this stub pays on Android, reported as GooglePlayStore, therefore carry no RSA signature
        /// that Google Play's public key could check.
        /// </summary>
        private static string Sign(string receiptInBase64)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(receiptInBase64)));
            }
        }

        private static void Log(string message)
        {
            if (AlsanorPurchasingLoggingUtil.VerboseLogging)
            {
                Debug.Log("Billing: " + message);
            }
        }

        private class Receipt
        {
            public string productId;
            public string transactionId;
        }
    }
}
