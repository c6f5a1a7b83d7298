/*
 * Opens the coin shop as a modal dialog after logging an open_shop payment funnel step, choosing
 * the tab-less variant when hideTabs is set and the tabbed shop otherwise. Both variants get the
 * same flow tracking data, and the returned coroutine waits on the dialog.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ShowCoinsShopCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ITrackingService _trackingService { private get; set; }
        
        public Coroutine ExecuteAsync(PaymentFlowTrackingData flowTrackingData, bool hideTabs = false)
        {
            return StartCoroutine(Run(flowTrackingData, hideTabs));
        }

        private IEnumerator Run(PaymentFlowTrackingData flowTrackingData, bool hideTabs)
        {
            _trackingService.TrackPaymentFunnel(flowTrackingData, "open_shop", string.Empty, string.Empty, string.Empty);

            // BoostShopDialogRoot reaches this only when no TabbedShopRoot instance exists, and
            // passes hideTabs true.
            if (hideTabs)
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<CoinsShopNoTabsRoot>>().ExecuteAsync(shopRoot =>
                {
                    shopRoot.ConfigureFlowTrackingData(flowTrackingData);
                });
            }
            else
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<TabbedShopRoot>>().ExecuteAsync(shopRoot =>
                {
                    shopRoot.ConfigureFlowTrackingData(flowTrackingData);
                });
            }
        }
    }
}
