/*
 * Tracks one payment flow nested inside a hard-currency flow. It writes its own uuid, the parent's
 * uuid and flow, the required coins, an extended-lives flag and a step count into a tracking
 * dictionary.
 */
namespace alsanor.spiritbubbles.application
{
    public class PaymentFlowTrackingData
    {
        public readonly string uuid;
        public readonly HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData;
        public readonly int coinsRequired;
        public readonly bool isExtendedLivesPurchase;

        private int _stepIndex;

        public PaymentFlowTrackingData(HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData, bool isExtendedLivesPurchase = false)
        {
            this.uuid = System.Guid.NewGuid().ToString("N");
            this.hardCurrencyFlowTrackingData = hardCurrencyFlowTrackingData;
            // Copies the parent's coins at construction, so a later ProductSelected on the parent
            // does not change coinsRequired. The parent must not be null.
            this.coinsRequired = hardCurrencyFlowTrackingData.coins;
            this.isExtendedLivesPurchase = isExtendedLivesPurchase;
        }

        public void IncrementStepIndex()
        {
            _stepIndex++;
        }

        public void AddParametersToTrackingCall(System.Collections.Generic.Dictionary<string, object> data)
        {
            data["uuid"] = uuid;
            data["hc_funnel_uuid"] = hardCurrencyFlowTrackingData.uuid;
            data["flow"] = hardCurrencyFlowTrackingData.flow;
            data["coins_req"] = coinsRequired;
            data["ext_lvs"] = isExtendedLivesPurchase ? 1 : 0;
            data["step_index"] = _stepIndex;
        }
    }
}
