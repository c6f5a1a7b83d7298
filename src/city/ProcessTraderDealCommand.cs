using System;
using System.Collections;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Gives a trader what it asks for and takes its rewards; boosts lists the boosts received.
    /// </summary>
    public class ProcessTraderDealCommand : BaseCityTransactionAsyncCommand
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
            throw new NotImplementedException("J14");
        }

        protected override string GetTransactionNameForTracking()
        {
            throw new NotImplementedException("J14");
        }
    }
}
