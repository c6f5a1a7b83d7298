/*
 * Runs one boost as a game state. If the inventory holds the boost it starts right away; otherwise
 * the boost shop opens first, and the boost runs only after a purchase. While running, the routine
 * hides the cannon, turns the boost's UI button on and waits each frame until Complete is called,
 * then switches to another boost state or pops itself. Subclasses supply BoostType and call
 * Activate, CountBoostAsUsed and Complete. The cannon stays hidden across boost-to-boost switches
 * and is shown again only when leaving to a non-boost state.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public abstract class BaseBoostState : InGameState
    {
        /// <summary>
        /// Keeps the wait loop in BoostRoutine going; only Complete clears it, called either by a
        /// subclass or by a boost button press.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Once Activate sets this, boost button presses are ignored, so the boost can no longer be
        /// cancelled or swapped.
        /// </summary>
        private bool _isActivated;
        private bool _isCannonAlreadyHidden;
        /// <summary>
        /// Boost to switch to after the routine ends; None means pop back to the previous state
        /// instead.
        /// </summary>
        private BoostType _nextRequestedBoostType;

        protected abstract BoostType BoostType { get; }

        [Inject]
        public GameStatisticsModel _gameStatisticsModel { private get; set; }

        [Inject]
        public CoroutineRunner _coroutineRunner { protected get; set; }

        [Inject]
        public CommandFactory _commandFactory { protected get; set; }

        [Inject]
        public GameplayUISignals _gameplayUISignals { protected get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { protected get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public ICannonEngine _cannonEngine { private get; set; }

        protected bool IsBoostRoutineStarted { get; private set; }

        protected override void HandleStart(State previousState)
        {
            // True when coming straight from another boost state, whose HandleEnd skipped
            // ShowCannon, so the cannon is still hidden and BoostRoutine must not hide it again.
            _isCannonAlreadyHidden = previousState is BaseBoostState;

            // With none in stock the shop dialog is offered first, and BoostRoutine starts only if
            // a purchase leaves the amount above zero.
            int boostAmount = _userDataModel.GetInventory().GetBoostAmount(BoostType);
            if (boostAmount > 0)
            {
                _coroutineRunner.StartRoutine(BoostRoutine());
            }
            else
            {
                _coroutineRunner.StartRoutine(PurchaseRoutine());
            }

            base.HandleStart(previousState);
        }

        protected override void HandleEnd(State nextState)
        {
            base.HandleEnd(nextState);

            bool nextIsBoost = nextState is BaseBoostState;
            // Skipped on a boost-to-boost switch, so the cannon is not shown and then hidden again
            // between the two states.
            if (!nextIsBoost)
            {
                ShowCannon();
            }
        }

        protected void Activate()
        {
            _isActivated = true;
            SetEndStateBlock(true);
        }

        protected void Complete()
        {
            _isRunning = false;
        }

        protected void CountBoostAsUsed()
        {
            // Only logs when not activated; the boost is still recorded in statistics, deducted
            // from the inventory and tracked.
            if (!_isActivated)
            {
                SBDebug.LogError("Boost was not activated before counted as used", BoostType.ToString());
            }

            _gameStatisticsModel.statistics.boostStatistics.AddUsedBoost(BoostType);
            _commandFactory.Get<DeductBoostCommand>().Setup(BoostType).Execute();
            _gameplayNoAllocCommands.TrackUseBoostCommand.Execute(BoostType);
        }

        /// <summary>
        /// Overrides must call base, otherwise IsBoostRoutineStarted stays false.
        /// </summary>
        protected virtual void HandleBoostRoutineStart()
        {
            IsBoostRoutineStarted = true;
        }

        private void HandleBoostButton(BoostType boostType)
        {
            // Before activation, pressing this boost's own button cancels it: the type becomes
            // None, so the routine pops the state. Pressing another boost's button queues a switch
            // to that boost's state. After activation, presses do nothing.
            if (!_isActivated)
            {
                if (boostType != BoostType)
                {
                    _nextRequestedBoostType = boostType;
                }
                else
                {
                    _nextRequestedBoostType = BoostType.None;
                }

                Complete();
            }
        }

        private IEnumerator BoostRoutine()
        {
            _isRunning = true;

            if (!_isCannonAlreadyHidden)
            {
                HideCannon();
            }

            HandleBoostRoutineStart();

            _gameplayUISignals.fromUI.boostButtonPressed.AddListener(HandleBoostButton);
            _gameplayUISignals.toUI.setBoostButtonActiveMode.Dispatch(BoostType, true);

            // Polled once per frame; only Complete ends it.
            while (_isRunning)
            {
                yield return null;
            }

            _gameplayUISignals.toUI.setBoostButtonActiveMode.Dispatch(BoostType, false);
            _gameplayUISignals.fromUI.boostButtonPressed.RemoveListener(HandleBoostButton);

            if (_nextRequestedBoostType != BoostType.None)
            {
                ChangeState(GetStateForBoost(_nextRequestedBoostType));
            }
            else
            {
                PopState();
            }
        }

        private void HideCannon()
        {
            _cannonEngine.Hide();
        }

        private void ShowCannon()
        {
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.CANNON_SLIDE_IN, true);
            _cannonEngine.Show();
        }

        private IEnumerator PurchaseRoutine()
        {
            // Game logic stays paused while the shop dialog is open and is unpaused before the
            // result is checked.
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);

            var dialogCommand = _commandFactory
                .Get<ShowModalDialogCommand<BoostShopDialogRoot, BoostShopDialogRoot.UserAction>>();

            yield return dialogCommand.ExecuteAsync(
                root => root.SetupWithNewTrackingFlow(BoostType, true, "game", default(TierPath)));

            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);

            int boostAmount = _userDataModel.GetInventory().GetBoostAmount(BoostType);
            // The boost runs only with both a Buy action and positive stock; in every other case
            // the state pops without running it.
            if (dialogCommand.UserAction == BoostShopDialogRoot.UserAction.Buy && boostAmount > 0)
            {
                yield return _coroutineRunner.StartRoutine(BoostRoutine());
            }
            else
            {
                PopState();
            }
        }

        private static BaseBoostState GetStateForBoost(BoostType boostType)
        {
            BaseBoostState state;
            switch (boostType)
            {
                case BoostType.Fireball:
                    state = new FireballBoostState();
                    break;
                case BoostType.BombRush:
                    state = new BombRushBoostState();
                    break;
                default:
                    state = new RemoveHingeBoostState();
                    break;
            }

            // Any type not listed falls back to RemoveHingeBoostState; a mismatch is only logged,
            // and that state is still returned.
            if (state.BoostType != boostType)
            {
                SBDebug.LogError("Boost state does not match requested type",
                    "state type = " + state.BoostType + "; requested type = " + boostType);
            }

            return state;
        }
    }
}
