// Stands in for the Alsanor game server's receipt validation: passes only receipts the billing stand-in was paid for, each once.
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase;
using UnityEngine;

namespace Alsanor.Services.Payment
{
    internal class SbsPaymentValidation : ISbsPaymentValidation
    {
        private const string FILE_NAME = "validated_receipts.json";

        public PaymentValidationResult ValidateAppStoreReceipt(string receiptInBase64, Dictionary<string, object> trackingData,
            string transactionId, string bundleId)
        {
            return Validate(receiptInBase64, StubStore.IsPaidReceipt(receiptInBase64, transactionId));
        }

        public PaymentValidationResult ValidateGooglePlayReceipt(string receiptInBase64, string signature,
            Dictionary<string, object> trackingData)
        {
            return Validate(receiptInBase64, StubStore.IsPaidReceipt(receiptInBase64) && StubStore.IsSignatureOf(receiptInBase64, signature));
        }

        private static PaymentValidationResult Validate(string receipt, bool isPaid)
        {
            PaymentValidationResult result;
            List<string> validated = SbsFiles.Read<List<string>>(FILE_NAME);
            if (!isPaid)
            {
                result = PaymentValidationResult.Failure;
            }
            else if (validated.Contains(receipt))
            {
                result = PaymentValidationResult.AlreadyValidated;
            }
            else
            {
                validated.Add(receipt);
                SbsFiles.Write(FILE_NAME, validated);
                result = PaymentValidationResult.Success;
            }
            Debug.Log("SBS: receipt validation " + result);
            return result;
        }
    }
}
