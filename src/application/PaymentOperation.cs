/*
 * Mutable record of one purchase attempt; the returned object is updated later when the store
 * reports success or failure.
 */
using Alsanor.Services.InAppPurchase;

namespace alsanor.spiritbubbles.application
{
	public class PaymentOperation
	{
		public string productId;
		public PaymentFlowTrackingData flowTrackingData;
		public bool wasSuccessful;
		public PurchaseFailureReason failureReason;
		public bool hasFinished;

		public PaymentOperation(string productId)
		{
			this.productId = productId;
		}
	}
}
