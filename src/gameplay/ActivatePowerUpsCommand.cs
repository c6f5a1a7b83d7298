/*
 * Each inactive power-up found on the given nodes is marked active, added to the level model's
 * list and given its own delayed routine, so several blasts can be pending at once. When its delay
 * ends, a routine removes its power-up from that list and explodes the grid nodes in a circle
 * around the node's position. That position is taken at activation time. All of this runs inside a
 * begin/end gameplay-state-change pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets off the power-ups carried by the given nodes: each stays active for a moment, then
    /// blasts the grid nodes around the place it went off.
    /// </summary>
    public class ActivatePowerUpsCommand : BaseNoAllocCommand
    {
        private const float BLAST_DELAY = 0.3f;
        private const float BLAST_RADIUS = 1.6f;

        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(List<GridNodeData> gridNodes, Vector2 impactPosition)
        {
            foreach (GridNodeData gridNode in gridNodes)
            {
                PowerUpData powerUp = gridNode.BubbleData != null ? gridNode.BubbleData.powerUp : null;
                // Power-ups that are already active or spent are skipped, so calling this again on
                // the same nodes does not blast twice.
                if (powerUp == null || powerUp.state != PowerUpState.Inactive)
                {
                    continue;
                }
                powerUp.state = PowerUpState.Active;
                _levelModel.powerUpDataList.Add(powerUp);
                _gameplayStateModel.isDirty = true;
                _coroutineRunner.StartRoutine(BlastRoutine(powerUp, _gridNodeEngine.GetGridNodePosition(gridNode)));
            }
        }

        private IEnumerator BlastRoutine(PowerUpData powerUp, Vector2 position)
        {
            // WaitForSeconds follows scaled time, so while a pause holds Time.timeScale at zero
            // the blast waits too.
            yield return new WaitForSeconds(BLAST_DELAY);
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
            _levelModel.powerUpDataList.Remove(powerUp);
            _gameplayStateModel.isDirty = true;
            List<GridNodeData> blasted = _gridNodeEngine.FindGridNodesInArea(new CircularAreaVO { center = position, radius = BLAST_RADIUS }, true);
            // The explosion runs only when the circle of radius 1.6 caught at least one node. The
            // state change is still closed either way.
            if (blasted.Count > 0)
            {
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(blasted, GridNodesExplosionReason.PowerUp));
            }
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
