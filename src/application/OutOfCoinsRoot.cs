/*
 * Out-of-coins modal with two buttons: one closes it, and the other starts the coins shop flow
 * using the tracking data given to Configure. Configure has to run before the shop button is
 * pressed, because the routine wraps _trackingData.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class OutOfCoinsRoot : AnimatedModalSceneRoot
    {
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public Button dismissButton;
        public Button shopButton;

        private HardCurrencyFlowTrackingData _trackingData;

        public override void OnPostConstruct()
        {
            dismissButton.AddClickListener(HandleDismissButtonPressed);
            shopButton.AddClickListener(HandleShopButtonPressed);
        }

        public void Configure(HardCurrencyFlowTrackingData trackingData)
        {
            _trackingData = trackingData;
        }

        private void HandleDismissButtonPressed()
        {
            Dismiss();
        }

        private void HandleShopButtonPressed()
        {
            _coroutineRunner.StartRoutine(ShowCoinsShopRoutine());
        }

        private System.Collections.IEnumerator ShowCoinsShopRoutine()
        {
            // The false flag is passed unchanged as the second argument; the extended-lives
            // purchase in OutOfLivesRoot passes true.
            PaymentFlowTrackingData flowTrackingData = new PaymentFlowTrackingData(_trackingData, false);
            DismissOnResume();
            yield return _commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(flowTrackingData);
        }
    }
}
