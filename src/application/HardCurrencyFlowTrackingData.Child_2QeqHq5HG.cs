/*
 * Tracks one hard-currency flow for analytics: a random uuid and fixed context set at
 * construction, the product chosen later, and a step counter. AddParametersToTrackingCall writes
 * all of them into the caller's dictionary under short keys, overwriting existing entries.
 */
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class HardCurrencyFlowTrackingData
    {
        public readonly string uuid;
        public readonly string type;
        public readonly string flow;
        public readonly bool inGameplay;
        public readonly TierPath locationInCity;

        public int amount { get; private set; }
        public string itemName { get; private set; }
        public int coins { get; private set; }

        private int _stepIndex;

        public HardCurrencyFlowTrackingData(string type, string flow, bool inGameplay, TierPath locationInCity = null)
        {
            // The "N" format gives 32 hex digits without hyphens.
            uuid = System.Guid.NewGuid().ToString("N");
            this.type = type;
            this.flow = flow;
            this.inGameplay = inGameplay;
            this.locationInCity = locationInCity;
        }

        public void IncrementStepIndex()
        {
            _stepIndex++;
        }

        public void ProductSelected(string itemName, int amount, int coins)
        {
            this.itemName = itemName;
            this.amount = amount;
            this.coins = coins;
        }

        public void AddParametersToTrackingCall(System.Collections.Generic.Dictionary<string, object> data)
        {
            data["uuid"] = uuid;
            data["hct"] = type;
            data["flow"] = flow;
            data["ingame"] = inGameplay ? 1 : 0;
            // Until ProductSelected is called, amb and ams are 0 and hci is null; loc is null when
            // no city location was given.
            data["loc"] = locationInCity != null ? locationInCity.ToFormattedId() : null;
            data["amb"] = amount;
            data["hci"] = itemName;
            data["ams"] = coins;
            data["step_index"] = _stepIndex;
        }
    }
}
