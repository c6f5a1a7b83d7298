using System;
using System.Collections;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Pays the coin price of a factory's next upgrade tier and moves the factory to it.
    /// </summary>
    public class UpgradeFactoryCommand : BaseCityTransactionAsyncCommand
    {
        private HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;

        /// <summary>
        /// Must be called before ExecuteAsync.
        /// </summary>
        public void Configure(HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData)
        {
            _hardCurrencyFlowTrackingData = hardCurrencyFlowTrackingData;
        }

        protected override IEnumerator ExecuteTransactionAsync(NodePath nodePath)
        {
            throw new NotImplementedException("J12");
        }

        protected override string GetTransactionNameForTracking()
        {
            throw new NotImplementedException("J12");
        }
    }
}
