/*
 * In-app purchase service. TryInitialize attempts setup and IsSetup reports whether it worked. A
 * listener registered with SetListener hears of successful purchases. Reset, product lists and
 * prices sit alongside.
 */
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase;

namespace alsanor.spiritbubbles.application
{
    public interface IPaymentService
    {
        bool IsSetup { get; }
        
        void TryInitialize();
        void SetListener(IPaymentServiceListener listener);

        void Reset();

        List<CoinsProductAndConfigEntry> GetCoinProducts();
        
        Product GetExtendedLivesProduct();
        
        /// <summary>
        /// Starts a purchase with flow tracking data attached and returns a PaymentOperation rather
        /// than a finished purchase.
        /// </summary>
        PaymentOperation BuyProduct(string productId, PaymentFlowTrackingData flowTrackingData);
        
        float GetPriceAmount(string productId);
    }
}
