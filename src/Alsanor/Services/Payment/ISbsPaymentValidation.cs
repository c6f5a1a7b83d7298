/*
 * Declares synchronous receipt validation for the two stores named in PaymentValidationStores.
 * Each call returns one PaymentValidationResult.
 */
namespace Alsanor.Services.Payment
{
    public interface ISbsPaymentValidation
    {
        PaymentValidationResult ValidateAppStoreReceipt(string receiptInBase64,
            System.Collections.Generic.Dictionary<string, object> trackingData, string transactionId, string bundleId);

        /// <summary>
        /// Unlike the App Store call, this takes a signature and no transaction or bundle ID.
        /// </summary>
        PaymentValidationResult ValidateGooglePlayReceipt(string receiptInBase64, string signature,
            System.Collections.Generic.Dictionary<string, object> trackingData);
    }

    public enum PaymentValidationStores
    {
        /// <summary>
        /// The members are lowercase, so ToString gives "ios" and "google" exactly.
        /// </summary>
        ios,
        google,
    }

    public enum PaymentValidationResult
    {
        Success,
        Failure,
        Error,
        /// <summary>
        /// Lets callers tell a receipt seen before apart from a first Success.
        /// </summary>
        AlreadyValidated
    }
}
