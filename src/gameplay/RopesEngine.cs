using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the ropes between grid nodes and brings culled ropes back into the simulation.
    /// </summary>
    public class RopesEngine : BaseEngine, IRopesEngine
    {
        private readonly Dictionary<RopeData, DistanceJoint2D> _ropes = new Dictionary<RopeData, DistanceJoint2D>();

        /// <summary>
        /// The rope is slack up to the nodes' distance when built, and holds them no farther apart.
        /// </summary>
        public void CreateRope(RopeConfig config, RopeData rope)
        {
            GridNodeBehaviour first = GetBehaviourFromData(rope.connectedGridNodes[0]);
            GridNodeBehaviour second = GetBehaviourFromData(rope.connectedGridNodes[1]);
            DistanceJoint2D joint = first.gameObject.AddComponent<DistanceJoint2D>();
            joint.connectedBody = second.rigidbody2DHere;
            joint.distance = Vector2.Distance(first.transform.position, second.transform.position);
            joint.maxDistanceOnly = true;
            joint.enableCollision = true;
            _ropes[rope] = joint;
            rope.physicsCullingInfo.initialYPos = Mathf.Max(first.transform.position.y, second.transform.position.y);
        }

        public void UncullRope(RopeData rope)
        {
            _ropes[rope].enabled = true;
        }

        public void DestroyRope(RopeData rope)
        {
            DistanceJoint2D joint;
            if (_ropes.TryGetValue(rope, out joint))
            {
                _ropes.Remove(rope);
                Destroy(joint);
            }
        }
    }
}
