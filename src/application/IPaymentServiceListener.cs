/*
 * Callback registered through IPaymentService.SetListener. It receives the product ID of each
 * successful purchase.
 */
namespace alsanor.spiritbubbles.application
{
    public interface IPaymentServiceListener
    {
        void OnBuyProductWasSuccessful(string productId);
    }
}
