/*
 * Wraps in-app purchasing. TryInitialize starts store setup once the coins shop config is ready,
 * and OnInitialized stores the controller that product lookups and purchases use. BuyProduct
 * allows only one pending PaymentOperation at a time. A store failure closes that operation in
 * OnPurchaseFailed. A success goes through the ValidatingStoreListener built around this instance:
 * ValidateTransaction checks the receipt, and ApplyTransactionToUserState credits it through the
 * IPaymentServiceListener and closes the pending operation. Funnel tracking events are sent at
 * each step, and tracking and config services are looked up on every access, not cached.
 */
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Configuration;
using Alsanor.Services.InAppPurchase.Integration;
using Alsanor.Services.Payment;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Alsanor.Services;
using Alsanor.Lambda.Data;
using Alsanor.ThreadSafe.Async;


namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Pairs a store product with its coins shop config entry; GetCoinProducts only builds one when
	/// both exist for the same id.
	/// </summary>
	public class CoinsProductAndConfigEntry
	{
		public readonly Product product;
		public readonly CoinsPackageConfigEntry configEntry;

		public CoinsProductAndConfigEntry(Product product, CoinsPackageConfigEntry configEntry)
		{
			this.product = product;
			this.configEntry = configEntry;
		}
	}

	public class PaymentService : MonoBehaviour, IStoreListener, IPaymentService
	{
		/// <summary>
		/// The single purchase in flight. While it is non-null, BuyProduct refuses new purchases.
		/// It is cleared by OnPurchaseFailed or ApplyTransactionToUserState, and
		/// ValidateTransaction reads it on the main thread.
		/// </summary>
		PaymentOperation _pendingOperation;

		/// <summary>
		/// Null until OnInitialized runs; GetCoinProducts and GetExtendedLivesProduct check IsSetup
		/// before touching it.
		/// </summary>
		IStoreController _storeController;

		/// <summary>
		/// True between the Initialize call and either store callback, so repeated TryInitialize
		/// calls do not start a second initialization.
		/// </summary>
		bool _isSettingUp;
		bool _isSetup;
		/// <summary>
		/// Set in GetStoreConfig; ValidateTransaction uses it to accept transactions from an
		/// unknown store only when the stub store is in use.
		/// </summary>
		bool _usesStubStore;

		/// <summary>
		/// Null before SetListener and after Reset; while it is null, ApplyTransactionToUserState
		/// credits nothing.
		/// </summary>
		IPaymentServiceListener _paymentServiceListener;

		/// <summary>
		/// Found through the services holder on each access, and null when no holder exists, so
		/// callers check it before use.
		/// </summary>
		ConfigService ConfigService
		{
			get
			{
				ApplicationServicesHolder holder = ApplicationServicesHolder.FindInstance();
				if (holder != null)
				{
					return holder.ConfigService;
				}
				return null;
			}
		}

		ITrackingService TrackingService
		{
			get
			{
				ApplicationServicesHolder holder = ApplicationServicesHolder.FindInstance();
				if (holder != null)
				{
					return holder.TrackingService;
				}
				return null;
			}
		}


		/// <summary>
		/// All four conditions must hold. Because of the short-circuiting &amp;&amp;,
		/// ConfigService.IsSetup is only evaluated after ConfigService was found non-null. For
		/// example, an initialized store with an unauthenticated user still gives false.
		/// </summary>
		public bool IsSetup
		{
			get {
				bool result = (_isSetup == true) && SbsService.IsAuthenticated();

				result = (result == true) && (ConfigService != null);
				result = (result == true) && (ConfigService.IsSetup());

				return result;
			}
		}


		/// <summary>
		/// Runs only when not set up, not already initializing and with ready config, because
		/// GetStoreConfig reads the product ids from that config. It is called from Start and on
		/// every resume. After a failure both flags are false again, so the next resume retries.
		/// </summary>
		public void TryInitialize()
		{
			if (_isSetup == false && _isSettingUp == false && ConfigService != null && ConfigService.IsSetup())
			{
				_isSettingUp = true;

				AlsanorPurchasing.Initialize(GetStoreListener(), GetStoreConfig());
			}
		}


		public void SetListener(IPaymentServiceListener listener)
		{
			_paymentServiceListener = listener;
		}


		/// <summary>
		/// Only drops the listener; the pending operation and store state are kept.
		/// </summary>
		public void Reset()
		{
			_paymentServiceListener = null;
		}

		/// <summary>
		/// Returns an empty list when not set up. Otherwise it walks the config's product ids in
		/// config order, skipping extra shop items, and matches each id to a store product by
		/// productId. An id missing from the store or from config is logged and left out. Example:
		/// config ids a, b and the extra item, with the store knowing only a, gives [a] and one
		/// error for b.
		/// </summary>
		public List<CoinsProductAndConfigEntry> GetCoinProducts()
		{
			if (!IsSetup)
			{
				return new List<CoinsProductAndConfigEntry>();
			}
			SBDebug.AddBreadcrumb("PaymentService::GetProducts");

			List<Product> wooProducts = _storeController.Products;
			CoinsShopConfig coinsShopConfig = ConfigService.GetConfig<CoinsShopConfig>();
			List<string> regularShopProducts = coinsShopConfig.GetAllProductIds().FindAll(p => {return !coinsShopConfig.IsExtraShopItem(p);});
			List<CoinsProductAndConfigEntry> list = new List<CoinsProductAndConfigEntry>();

			foreach (var productId in regularShopProducts)
			{
				Product p = wooProducts.Find(x => x.productId == productId);
				CoinsPackageConfigEntry entry = coinsShopConfig.GetEntryForId(productId);
				if(p != null && entry != null)
				{
					CoinsProductAndConfigEntry coinsEntry = new CoinsProductAndConfigEntry(p, entry);
					list.Add(coinsEntry);
				}
				if (p == null)
				{
					SBDebug.LogError("No store product for id", productId);
				}
				if (entry == null)
				{
					SBDebug.LogError("No config entry for id", productId);
				}
			}

			return list;
		}


		/// <summary>
		/// Null when not set up or when the store has no product whose id equals the config's extra
		/// shop product id.
		/// </summary>
		public Product GetExtendedLivesProduct()
		{
			if(!IsSetup)
			{
				return null;
			}

			List<Product> wooProducts = _storeController.Products;
			CoinsShopConfig coinsShopConfig = ConfigService.GetConfig<CoinsShopConfig>();
			Product extendedLives = wooProducts.Find(p => {return p.productId == coinsShopConfig.GetExtraShopProductId();});

			return extendedLives;
		}


		/// <summary>
		/// The returned operation is filled in later by the store callbacks, so callers can watch
		/// hasFinished. If another purchase is pending, it returns an already finished failed
		/// operation instead and leaves the pending one untouched.
		/// </summary>
		public PaymentOperation BuyProduct(string productId, PaymentFlowTrackingData flowTrackingData)
		{
            SBDebug.AddBreadcrumb("PaymentService::BuyProduct "+ productId);

			if (_pendingOperation != null)
			{
				TrackPaymentFunnel(flowTrackingData, "buy_product_failed", string.Empty, "Previous operation pending", productId);

				return PreviousOperationIsPending(productId, flowTrackingData);
			}
			TrackPaymentFunnel(flowTrackingData, "buy_product", string.Empty, string.Empty, productId);

			PaymentOperation operation = new PaymentOperation(productId);
			operation.flowTrackingData = flowTrackingData;			

			_storeController.InitiatePurchase(productId);
			_pendingOperation = operation;

			return operation;
		}


		/// <summary>
		/// Builds a result that is already finished with ExistingPurchasePending, so the caller
		/// gets a normal failed operation rather than null.
		/// </summary>
		PaymentOperation PreviousOperationIsPending(string productId,
		                                            PaymentFlowTrackingData flowTrackingData)
		{
			PaymentOperation operation = new PaymentOperation(productId);
			operation.wasSuccessful = false;
			operation.failureReason = PurchaseFailureReason.ExistingPurchasePending;
			operation.hasFinished = true;
			operation.flowTrackingData = flowTrackingData;

			return operation;
		}


		/// <summary>
		/// Reads the US dollar price from the coins shop config, not the store's localized price.
		/// </summary>
		public float GetPriceAmount(string productId)
		{
			CoinsShopConfig coinsShopConfig = ConfigService.GetConfig<CoinsShopConfig>();
			float result = coinsShopConfig.GetUSDollarPrice(productId);

			return result;
		}


		#region Integration


		/// <summary>
		/// Enables verbose purchasing logs, then makes the first initialization attempt.
		/// </summary>
		void Start()
		{
			AlsanorPurchasingLoggingUtil.VerboseLogging = true;

			TryInitialize();
		}

		
		/// <summary>
		/// Only a resume (paused == false) retries initialization, which covers config that was not
		/// ready at Start and earlier failures.
		/// </summary>
		void OnApplicationPause(bool paused)
		{
			if (paused == false)
			{
				TryInitialize();
			}
		}


		#region IStoreListener


		public void OnInitialized(IStoreController controller)
		{
			_storeController = controller;

			SBDebug.AddBreadcrumb("PaymentService initialized");

			_isSettingUp = false;
			_isSetup = true;
		}


		/// <summary>
		/// Clearing both flags makes IsSetup false and lets TryInitialize try again on the next
		/// resume.
		/// </summary>
		public void OnInitializedFailed(InitializationFailureReason error)
		{
			_isSettingUp = false;
			_isSetup = false;

			string message = "PaymentService FAILED initialisation: " + error;

			SBDebug.AddBreadcrumb(message);
            SBDebug.LogWarning(message, null);
		}


		/// <summary>
		/// Completes every purchase without acting on it here. Crediting happens in
		/// ApplyTransactionToUserState, which GetStoreListener hands to the validating listener.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			return PurchaseProcessingResult.Complete;
		}


		/// <summary>
		/// The pending product id is captured before the operation is cleared so it can still be
		/// tracked. A user cancellation is tracked as its own funnel step, and any other reason as
		/// buy_product_failed with the reason and message. With no pending operation, tracking gets
		/// null flow data and an empty product id.
		/// </summary>
		public void OnPurchaseFailed(PurchaseFailedEventArgs e)
		{
			PaymentFlowTrackingData trackingData = null;
			string message = "Payment failed " + e.message + " " + e.purchasedProduct + " " + e.reason;

			string pendingProductId = (_pendingOperation == null) ? string.Empty : _pendingOperation.productId;

			if (_pendingOperation == null)
			{
				SBDebug.AddBreadcrumb("OnPurchaseFailed with no _pendingOperation");
			}
			else
			{
				trackingData = _pendingOperation.flowTrackingData;

				_pendingOperation.failureReason = e.reason;
				_pendingOperation.wasSuccessful = false;
				_pendingOperation.hasFinished = true;

				_pendingOperation = null;
			}

			if (e.reason == PurchaseFailureReason.UserCancelled)
			{
				TrackPaymentFunnel(trackingData, "cancelled_during_buy", string.Empty, string.Empty, pendingProductId);
			}
			else
			{
				TrackPaymentFunnel(trackingData, "buy_product_failed", string.Empty, e.reason+" "+e.message, pendingProductId);
			}
		}


		/// <summary>
		/// Deferred purchases and native log messages are ignored.
		/// </summary>
		public void OnPurchaseDeferred(string productId)
		{
		}

		public void OnLogNativeMessage(LogType type, string message)
		{
		}


		#endregion // IStoreListener


		#region IStoreListener clones

		// these could do down in a separate or child class but for now it's fine here in this mono


		bool ApplyTransactionToUserState(Transaction transaction)
		{
			// Returns false without a listener, leaving any pending operation open. Otherwise the
			// listener credits transaction.productId, which need not match the pending operation's
			// product. The pending operation, if any, is then marked successful and cleared, and
			// the transaction id is tracked.
			if (_paymentServiceListener == null)
			{
				return false;
			}

			_paymentServiceListener.OnBuyProductWasSuccessful(transaction.productId);

			PaymentFlowTrackingData trackingData = null;
			string pendingProductId = (_pendingOperation == null) ? string.Empty : _pendingOperation.productId;

			if (_pendingOperation != null)
			{
				trackingData = _pendingOperation.flowTrackingData;

				_pendingOperation.wasSuccessful = true;
				_pendingOperation.hasFinished = true;
				_pendingOperation = null;
			}

			TrackPaymentFunnel(
				trackingData,
				"buy_product_success",
				transaction.transactionId,
				string.Empty,
				pendingProductId
			);

			return true;
		}


		void TrackTransactionState(Alsanor.Services.InAppPurchase.Integration.TransactionState state, Transaction transaction)
		{
			// Our time-to-validate metrics requires the receipt so those are sent separatly in ValidateTransaction()
		}


		/// <summary>
		/// Changes the passed dictionary in place and returns that same instance. It adds the
		/// tracking service's parameters, the package's total coins as "quantity", and "item".
		/// Example: an extra shop item id gives item "extended_lives", and any other id, or missing
		/// config, gives "coins".
		/// </summary>
		Dictionary<string, object> AddTrackingParametersToTransactionTrackingData(Transaction transaction, Dictionary<string, object> trackingData)
		{

			if (TrackingService != null)
			{
				TrackingService.AddAllParametersToExternalTrackingCall(trackingData);
			}
			else
			{
				SBDebug.LogWarning("Tracking service not set up in AddTrackingParametersToTransactionTrackingData", transaction.productId);
			}


			if (ConfigService != null)
			{

				// BD-571 add parameters needed for the revenue event
				string productId = transaction.productId;
				CoinsPackageConfigEntry entry = ConfigService.GetConfig<CoinsShopConfig>().GetEntryForId(productId);
				int totalcoins = entry.CalculateTotalCoins();
				trackingData["quantity"] = totalcoins;

			}
			else
			{
				SBDebug.LogWarning("Config service not set up in AddTrackingParametersToTransactionTrackingData", transaction.productId);
			}

			// BD-571 add parameters needed for the revenue event
			trackingData["item"] = ConfigService != null && ConfigService.GetConfig<CoinsShopConfig>().IsExtraShopItem(transaction.productId) ? "extended_lives" : "coins";


			return trackingData;
		}


		/// <summary>
		/// Routes store callbacks through a ValidatingStoreListener that wraps this instance and
		/// receives the validate, apply and track methods as delegates.
		/// </summary>
		IStoreListener GetStoreListener()
		{
			IStoreListener listener = new ValidatingStoreListener(
				this,
				ValidateTransaction,
				ApplyTransactionToUserState,
				TrackTransactionState,
				false
			);
			return listener;
		}

		#endregion // IStoreListener clones


		#region Store Options

		/// <summary>
		/// The Conditional attribute removes every call to this method unless SPIRIT_BUBBLES_CI is
		/// defined. It appends seven fixed products with mixed price texts and currency codes.
		/// </summary>
		[System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
		void CI_PopulateMockProducts(List<Product> products)
		{
			List<Product> mockProducts = new List<Product>()
			{
				new Product
				{
					// Ids go through PlatformProductsFormatter.Format so they are built the same
					// way as the platform product ids.
					productId = PlatformProductsFormatter.Format("coins_tiny"),
					priceText = "0.99€",
					currencyCode = "EUR"
				},
				new Product
				{
					productId = PlatformProductsFormatter.Format("coins_small"),
					priceText = "$4.99",
					currencyCode = "USD"
				},
				new Product
				{
					productId = PlatformProductsFormatter.Format("coins_medium"),
					priceText = "9.99¥",
					currencyCode = "JPY"
				},
				new Product
				{
					productId = PlatformProductsFormatter.Format("coins_large"),
					priceText = "$24.99",
					currencyCode = "USD"
				},
				new Product
				{
					productId = PlatformProductsFormatter.Format("coins_huge"),
					priceText = "$49.99",
					currencyCode = "USD"
				},
				new Product
				{
					productId = PlatformProductsFormatter.Format("coins_gigantic"),
					priceText = "₱99.99",
					currencyCode = "PHP"
				},
				new Product
				{
					productId = PlatformProductsFormatter.Format("extended_lives"),
					priceText = "5.99",
					currencyCode = "XXX"
				},
			};
			products.AddRange(mockProducts);
		}

		/// <summary>
		/// Hands the stub store an empty product list.
		/// </summary>
		void ConfigureStubStore(ConfigurationBuilder configurationBuilder)
		{
			List<Product> products = new List<Product>();

			configurationBuilder
				.Configure<IStubStoreConfiguration>()
				.SetProducts(products)
			;
		}

		/// <summary>
		/// Registers every config product id as consumable, then picks the backend. In the editor
		/// it uses the stub store, on Android Google Play with the environment's public key, and on
		/// iPhone the Apple store with no extra settings. It needs ConfigService to be non-null,
		/// which TryInitialize checks first.
		/// </summary>
		ConfigurationBuilder GetStoreConfig()
		{
			ConfigurationBuilder configurationBuilder = new ConfigurationBuilder();

			CoinsShopConfig coinsShopConfig = ConfigService.GetConfig<CoinsShopConfig>();
			List<string> productIds = coinsShopConfig.GetAllProductIds();

			configurationBuilder.AddConsumableProducts(productIds);

			// Fixed at false, so the stub store is used only in the editor.
			bool useFakeStoreOnDevice = false;
			_usesStubStore = Application.isEditor || useFakeStoreOnDevice;
			if (_usesStubStore)
			{
				ConfigureStubStore(configurationBuilder);
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				configurationBuilder
					.Configure<IGooglePlayConfiguration>()
					.SetPublicKey(SbsEnvironment.GooglePaymentPublicKey)
				;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				configurationBuilder
					.Configure<IAppleStoreConfiguration>()
				;
			}

			return configurationBuilder;
		}


		#endregion // Store Options


		#endregion //Integration


		/// <summary>
		/// Without a tracking service, the step and flow data are only logged as a warning.
		/// </summary>
		void TrackPaymentFunnel(PaymentFlowTrackingData trackingData, string step, string transactionId, string message, string productId)
		{
			if (TrackingService != null)
			{
				TrackingService.TrackPaymentFunnel(trackingData, step, transactionId, message, productId);
			}
			else
			{
				SBDebug.LogWarning("Payment funnel without tracking service", "Step: " + step + " " + (trackingData == null ? "null" : trackingData.ToString()));
			}
		}

	    /// <summary>
	    /// Blocks the calling thread twice on main-thread work: once to read the pending
	    /// operation's flow data, build tracking parameters and track validate_product, and once to
	    /// track the result. It validates the receipt for the transaction's store and maps the
	    /// outcome: AlreadyValidated to REVALIDATED, Success to VALID, Failure to INVALID, and
	    /// Error or anything else to UNKNOWN.
	    /// </summary>
	    private TransactionValidationResult ValidateTransaction(Transaction transaction)
	    {
	        var systemPaymentValidation = SBS.PaymentValidation;
	        
	        // we have to grab the flow tracking data from the main thread
	        // since _pendingOperation is owned by the application
	        PaymentFlowTrackingData flowTrackingData = null;
	        // Replaced on the main thread by the transaction's own tracking dictionary once
	        // parameters are added.
	        var trackingData = new Dictionary<string, object>();
	        var productId = transaction.productId;
		    new Async<Unit>(() =>
		    {
		        if (_pendingOperation != null)
		        {
		            flowTrackingData = _pendingOperation.flowTrackingData;
		        }
		        
                trackingData = AddTrackingParametersToTransactionTrackingData(transaction, transaction.trackingData);

                //just track, result comes back on validated receipt
                TrackPaymentFunnel(flowTrackingData, "validate_product", transaction.transactionId, string.Empty, productId);
                return Unit.Default;
            }).OnMainThread().RunSynchronously();
            
	        
	        
	        // A store id not listed in the switch keeps Error and so becomes UNKNOWN.
	        PaymentValidationResult paymentValidationResult = PaymentValidationResult.Error;
	        switch (transaction.storeId)
	        {
	            case StoreId.AppleStore:
	                // Apple validation also takes the transaction and product ids, while Google
	                // Play takes the receipt signature instead.
	                paymentValidationResult = systemPaymentValidation.ValidateAppStoreReceipt(transaction.receiptInBase64, trackingData, transaction.transactionId, transaction.productId);
	                break;
	            case StoreId.GooglePlayStore:
	                paymentValidationResult = systemPaymentValidation.ValidateGooglePlayReceipt(transaction.receiptInBase64, transaction.signature, trackingData);
	                break;
	            case StoreId.UnknownStore:
	                // Transactions from an unknown store pass only when the stub store was
	                // configured; on a device they fail.
	                paymentValidationResult = _usesStubStore ? PaymentValidationResult.Success : PaymentValidationResult.Failure;
	                break;
	        }
	        
		    // The result is tracked on the main thread before being returned.
		    new Async<Unit>(() =>
		    {
                TrackPaymentFunnel(flowTrackingData, "validate_product_result", transaction.transactionId, paymentValidationResult.ToString(), productId);

                return Unit.Default;
            }).OnMainThread().RunSynchronously();

	        switch (paymentValidationResult)
	        {
	            case PaymentValidationResult.AlreadyValidated:
	                return TransactionValidationResult.REVALIDATED;
	            case PaymentValidationResult.Success:
	                return TransactionValidationResult.VALID;
	            case PaymentValidationResult.Error:
	                return TransactionValidationResult.UNKNOWN;
	            case PaymentValidationResult.Failure:
	                return TransactionValidationResult.INVALID;
	        }

	        return TransactionValidationResult.UNKNOWN;
	    }
	}
}
