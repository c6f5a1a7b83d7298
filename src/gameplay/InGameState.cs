/*
 * Base in-game state that switches to EndState as soon as the objectives are complete or the
 * cannon is out of shots. It checks on entry and whenever the gameplay or objective state changes.
 * Subclasses can hold back the end with SetEndStateBlock; releasing the block checks again at
 * once, so a condition met while blocked is not lost.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class InGameState : State
    {
        [Inject] public ObjectivesModel _objectivesModel { protected get; set; }
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public GameplaySignals _gameplaySignals { protected get; set; }

        private bool _isEndStateBlocked;

        protected override void HandleStart(State previousState)
        {
            _gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
            _gameplaySignals.objectiveStateChangedSignal.AddListener(HandleObjectiveStateChanged);
            // Checking on entry too means a level that is already won or out of shots ends without
            // waiting for a signal.
            CheckEndCondition();
        }

        protected override void HandleEnd(State nextState)
        {
            _gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
            _gameplaySignals.objectiveStateChangedSignal.RemoveListener(HandleObjectiveStateChanged);
        }

        protected void SetEndStateBlock(bool isBlocked)
        {
            _isEndStateBlocked = isBlocked;
            CheckEndCondition();
        }

        private void HandleGameplayStateChanged()
        {
            CheckEndCondition();
        }

        private void HandleObjectiveStateChanged()
        {
            CheckEndCondition();
        }

        private void CheckEndCondition()
        {
            // If an objective completes while blocked, nothing happens; a later
            // SetEndStateBlock(false) then switches to EndState.
            if (!_isEndStateBlocked && IsEndStateRequired())
            {
                ChangeState(new EndState());
            }
        }

        private bool IsEndStateRequired()
        {
            return _objectivesModel.IsComplete || _cannonModel.IsOutOfShots;
        }
    }
}
