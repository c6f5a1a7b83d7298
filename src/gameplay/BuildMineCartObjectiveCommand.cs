/*
 * Creates the mine cart objective's waypoints, stores them in the model sorted by editor index,
 * and sets progress: the lowest waypoint counts as passed and the one after it as next. The engine
 * receives the waypoint VOs in config order, not sorted order. The mine cart is placed at the
 * lowest waypoint, or given null when the level has no waypoints.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildMineCartObjectiveCommand : BaseCommand
    {
        #region Injected Dependencies

        [Inject] public MineCartObjectiveModel _mineCartObjectiveModel { private get; set; }
        [Inject] public IMineCartObjectiveEngine _mineCartObjectiveEngine { private get; set; }

        #endregion

        #region Public Methods

        public void Execute(LevelConfig levelConfig)
        {
            var tempCreateWaypointVOs = new List<MineCartObjectiveEngine.CreateWaypointVO>();
            // Stays null when the level has no waypoints; that null is what CreateMineCart
            // receives.
            MineCartWaypointData waypointWithLowestIndex = null;

            foreach (MineCartWaypointConfig config in levelConfig.mineCartWaypoints)
            {
                var waypointData = new MineCartWaypointData
                {
                    editorIndex = config.index,
                    state = MineCartWaypointState.NotPassed
                };

                tempCreateWaypointVOs.Add(new MineCartObjectiveEngine.CreateWaypointVO { data = waypointData, config = config });

                // The model list is filled in config order and sorted below; the VO list keeps
                // config order.
                _mineCartObjectiveModel.waypoints.Add(waypointData);
            }

            // Only sort list and set waypoint 0 as passed and 1 (if there is one) as next if there is at least one waypoint
            if (_mineCartObjectiveModel.waypoints.Count > 0)
            {
                // Sort waypoints by editor index
                _mineCartObjectiveModel.waypoints.Sort((MineCartWaypointData w1, MineCartWaypointData w2) => { return w1.editorIndex.CompareTo(w2.editorIndex); });

                // First waypoint (index 0) should be passed
                _mineCartObjectiveModel.waypoints[0].state = MineCartWaypointState.Passed;
                // Example: editor indices 4, 1, 7 sort to 1, 4, 7. Waypoint 1 is Passed, 4 is Next
                // and 7 stays NotPassed. With only one waypoint, nothing is marked Next.
                if (_mineCartObjectiveModel.waypoints.Count > 1)
                    _mineCartObjectiveModel.waypoints[1].state = MineCartWaypointState.Next;
                // Set to 1 even when only one waypoint exists, which makes it equal to the list
                // count.
                _mineCartObjectiveModel.nextWaypointIndex = 1;

                waypointWithLowestIndex = _mineCartObjectiveModel.waypoints[0];
            }

            _mineCartObjectiveEngine.CreateWaypoints(tempCreateWaypointVOs);
            _mineCartObjectiveEngine.CreateMineCart(waypointWithLowestIndex);
        }

        #endregion
    }
}
