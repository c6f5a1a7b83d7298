/*
 * Connects the city HUD to its actions. After injection it adds handlers to the four fromUI button
 * signals and pushes itself as a back-button handler; OnDeconstruct undoes both. Button handlers
 * start commands or dispatch the world hub signal without waiting on them. The back key starts a
 * coroutine on the injected runner that shows the quit dialog and quits only when the user picks
 * Quit.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Handles the city HUD: the CitySignals.fromUI buttons (settings, world, shop, debug) and the back key, which asks to quit.
    /// </summary>
    public class CityUIController : BaseCommandController, IBackButtonHandler
    {
        [Inject]
        public CitySignals _citySignals { private get; set; }

        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        [Inject]
        public CoroutineRunner _coroutineRunner { private get; set; }

        protected override void OnPostConstruct()
        {
            _citySignals.fromUI.settingsButtonPressedSignal.AddListener(HandleSettingsButtonPressed);
            _citySignals.fromUI.worldButtonPressedSignal.AddListener(HandleWorldButtonPressed);
            _citySignals.fromUI.shopButtonPressedSignal.AddListener(HandleShopButtonPressed);
            _citySignals.fromUI.debugButtonPressedSignal.AddListener(HandleDebugButtonPressed);
            BackButtonHandler.PushBackButtonHandler(this);
        }

        protected override void OnDeconstruct()
        {
            _citySignals.fromUI.settingsButtonPressedSignal.RemoveListener(HandleSettingsButtonPressed);
            _citySignals.fromUI.worldButtonPressedSignal.RemoveListener(HandleWorldButtonPressed);
            _citySignals.fromUI.shopButtonPressedSignal.RemoveListener(HandleShopButtonPressed);
            _citySignals.fromUI.debugButtonPressedSignal.RemoveListener(HandleDebugButtonPressed);
            // Pops this controller, which undoes the push made in OnPostConstruct.
            BackButtonHandler.PopBackButtonHandler(this);
        }

        private void HandleSettingsButtonPressed()
        {
            _commandFactory.Get<ShowModalDialogCommand<SettingsDialogRoot>>().ExecuteAsync();
        }

        private void HandleWorldButtonPressed()
        {
            _applicationSignals.loadWorldHubSignal.Dispatch();
        }

        private void HandleShopButtonPressed()
        {
            // Opens the shop with tracking data that marks a SHOP hard-currency flow started from
            // the city.
            HardCurrencyFlowTrackingData trackingData = new HardCurrencyFlowTrackingData(TrackingConstants.HardCurrency.Types.SHOP, "city", false);
            _commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(new PaymentFlowTrackingData(trackingData));
        }

        private void HandleDebugButtonPressed()
        {
            _commandFactory.Get<ShowModalDialogCommand<DebugOptionsRoot>>().ExecuteAsync();
        }

        public void OnBackButton()
        {
            // The quit flow has to yield on a dialog, so it runs as a coroutine on the injected
            // runner and OnBackButton returns at once.
            _coroutineRunner.StartRoutine(QuitRoutine());
        }

        private IEnumerator QuitRoutine()
        {
            var quitDialogCommand = _commandFactory.Get<ShowModalDialogCommand<QuitDialogRoot, QuitDialogRoot.UserAction>>();
            yield return quitDialogCommand.ExecuteAsync();
            // Any other user action ends the routine without further effect.
            if (quitDialogCommand.UserAction == QuitDialogRoot.UserAction.Quit)
            {
                _commandFactory.Get<QuitGameCommand>().Execute();
            }
        }
    }
}
