/*
 * Connects engine events to gameplay commands. Grid nodes entering or leaving the screen are
 * forwarded to their matching commands. Each update frame counts down the timers of falling
 * bubbles and explodes the expired ones in one batch. It also watches for gameplay state changes
 * and signals a finished shot when the active shot bubble goes away. Listeners are added after
 * construction and removed when the controller is torn down.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BubblesController: BaseCommandController
    {
        /// <summary>
        /// Holds whether a shot bubble existed at the last state change, so that the moment it
        /// disappears can be detected.
        /// </summary>
        private bool _hasActiveShotBubble;
        /// <summary>
        /// Reused every frame so that collecting expired bubbles creates no new list.
        /// </summary>
        private readonly List<GridNodeData> _explodingBubbles = new List<GridNodeData>();

        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public GameplaySignals _gameplaySignals { private get; set; }

        [Inject] public IGridNodeOnScreenSensorEngine _gridNodeOnScreenSensorEngine { private get; set; }
        [Inject] public IUpdateEngine _updateEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _gridNodeOnScreenSensorEngine.GridNodeEnteredScreenSignal.AddListener(HandleGridNodeEnteredScreen);
            _gridNodeOnScreenSensorEngine.GridNodeLeftScreenSignal.AddListener(HandleGridNodeLeftScreen);
            _updateEngine.UpdateSignal.AddListener(HandleUpdate);
            _gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
        }

        /// <summary>
        /// Removes exactly the four listeners added in OnPostConstruct, so no handler fires after
        /// teardown.
        /// </summary>
        protected override void OnDeconstruct()
        {
            _gridNodeOnScreenSensorEngine.GridNodeEnteredScreenSignal.RemoveListener(HandleGridNodeEnteredScreen);
            _gridNodeOnScreenSensorEngine.GridNodeLeftScreenSignal.RemoveListener(HandleGridNodeLeftScreen);
            _updateEngine.UpdateSignal.RemoveListener(HandleUpdate);
            _gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
        }

        private void HandleGridNodeEnteredScreen(GridNodeData gridNode)
        {
            _gameplayNoAllocCommands.GridNodeEnteredScreenCommand.Execute(gridNode);
        }

        private void HandleGridNodeLeftScreen(GridNodeData gridNode)
        {
            _gameplayNoAllocCommands.GridNodeLeftScreenCommand.Execute(gridNode);
        }

        private void HandleUpdate(float dt)
        {
            // Cleared at the start of each frame so that bubbles from the previous frame are not
            // exploded twice.
            _explodingBubbles.Clear();

            for (var i = 0; i < _gameplayStateModel.fallingBubbles.Count; i++)
            {
                var fallingBubbleData = _gameplayStateModel.fallingBubbles[i];

                // Every entry in fallingBubbles must be in the Falling state; anything else stops
                // the frame with an exception.
                if (fallingBubbleData.state != BubbleState.Falling)
                {
                    throw new UnityException("Gameplay state invalid: found non-falling bubble in falling bubbles");
                }

                // The timer runs down by frame time. With 0.05 left and dt 0.1, it becomes -0.05
                // and the bubble expires this frame.
                fallingBubbleData.fallingTimeLeft -= dt;

                if (fallingBubbleData.fallingTimeLeft <= 0)
                {
                    _explodingBubbles.Add(fallingBubbleData.GridNodeData);
                }
            }

            // The explode command runs only when something expired, and once for the whole batch.
            if (_explodingBubbles.Count > 0)
            {
                // The same reused list is handed over and is cleared again next frame.
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(_explodingBubbles, GridNodesExplosionReason.FallingBubbleExpired));
            }
        }
        
        /// <summary>
        /// A finished shot is signalled only when a shot existed before and now does not; a
        /// null-to-null or non-null-to-non-null change fires nothing.
        /// </summary>
        private void HandleGameplayStateChanged()
        {
            if (_hasActiveShotBubble && _gameplayStateModel.activeShotBubble == null)
            {
                _gameplayNoAllocCommands.ShotBubbleFinishedCommand.Execute();
            }

            _hasActiveShotBubble = _gameplayStateModel.activeShotBubble != null;
        }
    }
}
