/*
 * Turns engine events into objective progress. Each bubble hitting a flammable runs
 * FlammableHitByBubbleCommand, while balloon height gains and reached mine cart waypoints feed
 * UpdateObjectiveCommand with their ObjectiveType. Listeners are added in OnPostConstruct and
 * removed in OnDeconstruct, so all three engines must be injected before construction finishes.
 * Balloon progress is remembered in ObjectiveBalloonModel.currentHighestHeight, and waypoint order
 * in MineCartObjectiveModel.nextWaypointIndex.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Counts the objectives that progress through their engines: torches touched by a bubble, the balloon rising
    /// and the mine cart reaching its waypoints.
    /// </summary>
    public class ObjectiveProgressController : BaseController
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public ObjectiveBalloonModel _objectiveBalloonModel { private get; set; }
        [Inject] public MineCartObjectiveModel _mineCartObjectiveModel { private get; set; }
        [Inject] public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }
        [Inject] public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }
        [Inject] public IMineCartObjectiveEngine _mineCartObjectiveEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _fireObjectiveEngine.FlammableHitByBubbleSignal.AddListener(HandleFlammableHitByBubble);
            _objectiveBalloonEngine.BalloonReachedNewHeight.AddListener(HandleBalloonReachedNewHeight);
            _mineCartObjectiveEngine.MineCartReachedWaypointSignal.AddListener(HandleMineCartReachedWaypoint);
        }

        protected override void OnDeconstruct()
        {
            _fireObjectiveEngine.FlammableHitByBubbleSignal.RemoveListener(HandleFlammableHitByBubble);
            _objectiveBalloonEngine.BalloonReachedNewHeight.RemoveListener(HandleBalloonReachedNewHeight);
            _mineCartObjectiveEngine.MineCartReachedWaypointSignal.RemoveListener(HandleMineCartReachedWaypoint);
        }

        private void HandleFlammableHitByBubble(FireObjectiveFlammableData flammable, BubbleData bubble)
        {
            _commandFactory.Get<FlammableHitByBubbleCommand>().Execute(flammable, bubble);
        }

        /// <summary>
        /// Each whole unit the balloon rises above its highest height so far counts one.
        /// </summary>
        private void HandleBalloonReachedNewHeight(ObjectiveBalloonData balloon, float height)
        {
            // Example: with the stored highest at 3, a height of 5.7 floors to 5 and gives delta
            // 2. A later 5.9 then gives delta 0, and a dip to 4.2 gives -1, so neither counts.
            int delta = Mathf.FloorToInt(height) - _objectiveBalloonModel.currentHighestHeight;
            if (delta > 0)
            {
                // Adding delta keeps the stored value equal to the floored peak, so each whole
                // unit is reported exactly once.
                _objectiveBalloonModel.currentHighestHeight += delta;
                _gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(ObjectiveType.Balloon, delta);
            }
        }

        private void HandleMineCartReachedWaypoint(MineCartWaypointData waypoint)
        {
            // The reached waypoint becomes Passed and the following list entry becomes Next. Past
            // the last waypoint only the index grows. Every reached waypoint adds exactly one to
            // the MineCart objective.
            waypoint.state = MineCartWaypointState.Passed;
            _mineCartObjectiveModel.nextWaypointIndex++;
            if (_mineCartObjectiveModel.nextWaypointIndex < _mineCartObjectiveModel.waypoints.Count)
            {
                _mineCartObjectiveModel.waypoints[_mineCartObjectiveModel.nextWaypointIndex].state = MineCartWaypointState.Next;
            }
            _gameplayNoAllocCommands.UpdateObjectiveCommand.Execute(ObjectiveType.MineCart, 1);
        }
    }
}
