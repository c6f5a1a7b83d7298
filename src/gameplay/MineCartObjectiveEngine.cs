/*
 * Each waypoint is instantiated, placed by its config transform and added to a route sorted by
 * editor index. The cart starts on a given waypoint and targets the next one in the route. Every
 * frame it circle-casts toward its target against the grid layer and waits while anything is hit.
 * Otherwise it moves at a fixed speed and, on arrival, dispatches the reached waypoint and targets
 * the following one. It stops after the last waypoint.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the mine cart waypoints and the cart of a mine cart level. The cart rides from waypoint to waypoint in
    /// editor index order, whenever no grid bubble blocks the way to the next one.
    /// </summary>
    public class MineCartObjectiveEngine : BaseEngine, IMineCartObjectiveEngine
    {
        private const float CART_SPEED = 3f;
        private const float CART_RADIUS = 0.4f;

        public struct CreateWaypointVO
        {
            public MineCartWaypointData data;
            public MineCartWaypointConfig config;
        }

        public MineCartWaypointBehaviour waypointPrefab;
        public Transform mineCart;

        private readonly List<MineCartWaypointData> _route = new List<MineCartWaypointData>();
        /// <summary>
        /// One hit is enough to know the way is blocked, and reusing the array avoids a new
        /// allocation each frame.
        /// </summary>
        private readonly RaycastHit2D[] _hits = new RaycastHit2D[1];
        /// <summary>
        /// Stays -1 until CreateMineCart runs, which keeps Update idle.
        /// </summary>
        private int _targetIndex = -1;

        public Signal<MineCartWaypointData> MineCartReachedWaypointSignal { get; private set; }

        public MineCartObjectiveEngine()
        {
            MineCartReachedWaypointSignal = new Signal<MineCartWaypointData>();
        }

        public void CreateWaypoints(List<CreateWaypointVO> waypoints)
        {
            foreach (CreateWaypointVO waypoint in waypoints)
            {
                MineCartWaypointBehaviour behaviour = Instantiate(waypointPrefab, transform);
                waypoint.config.transform.ApplyTo(behaviour.transform);
                AttachBehaviourToData(waypoint.data, behaviour);
                _route.Add(waypoint.data);
            }
            // Sorting after all waypoints are added makes the route independent of the input
            // list's order.
            _route.Sort((w1, w2) => w1.editorIndex.CompareTo(w2.editorIndex));
        }

        public void CreateMineCart(MineCartWaypointData startWaypoint)
        {
            // Without a start waypoint the cart is hidden and the target stays -1, so it never
            // moves.
            if (startWaypoint == null)
            {
                mineCart.gameObject.SetActive(false);
                return;
            }
            mineCart.position = GetBehaviourFromData<MineCartWaypointBehaviour>(startWaypoint).transform.position;
            // IndexOf gives -1 for a waypoint missing from the route, which makes the target 0,
            // the first waypoint.
            _targetIndex = _route.IndexOf(startWaypoint) + 1;
        }

        private void Update()
        {
            if (_targetIndex < 0 || _targetIndex >= _route.Count)
            {
                return;
            }
            MineCartWaypointData target = _route[_targetIndex];
            Vector2 toTarget = GetBehaviourFromData<MineCartWaypointBehaviour>(target).transform.position - mineCart.position;
            float distance = toTarget.magnitude;
            int gridMask = 1 << LayerMask.NameToLayer(Layers.GRID);
            if (Physics2D.CircleCastNonAlloc(mineCart.position, CART_RADIUS, toTarget.normalized, _hits, distance, gridMask) > 0)
            {
                return;
            }
            float step = CART_SPEED * Time.deltaTime;
            // E.g. at 60 frames per second a step is 0.05, so a waypoint 1 unit away takes about
            // 20 frames; the final step snaps exactly onto it.
            if (step < distance)
            {
                mineCart.position += (Vector3)(toTarget / distance * step);
                return;
            }
            mineCart.position += (Vector3)toTarget;
            _targetIndex++;
            MineCartReachedWaypointSignal.Dispatch(target);
        }
    }
}
