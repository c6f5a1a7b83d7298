/*
 * Physics side of a grid node: it links the node to neighboring nodes with DistanceJoint2D
 * springs, removes those links, and switches its physics off when culled. Each neighbor gets one
 * NeighborConnection holding one or two joints. Joints are reused from a per-node pool rather than
 * destroyed. A connection is one-sided, so linking two nodes needs DistanceJointTo on both, while
 * RemoveDistanceJoints tears down both sides. Scan and collision radii come from an
 * IAdjacentNodeScanner on the same GameObject, fetched in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay {
    [SelectionBase]
    public class GridNodeBehaviour : DataBehaviour<GridNodeData> {

        /// <summary>
        /// Disabled joints kept as components on this GameObject for reuse by SpawnDistanceJoint.
        /// </summary>
        private List<DistanceJoint2D> _jointsPool = new List<DistanceJoint2D>(20);

        private const float GRID_UNIT_SIZE = 1f;
        /// <summary>
        /// Length of each of the two offset joints, measured from an anchor 0.25 off center to a
        /// neighbor center one unit away: sqrt(1 + 0.0625) ≈ 1.03.
        /// </summary>
        private readonly float DOUBLE_JOINT_DISTANCE = (Vector2.left * GRID_UNIT_SIZE - Vector2.up * DOUBLE_JOINT_CENTER_OFFSET).magnitude;
        private const float DOUBLE_JOINT_CENTER_OFFSET = .25f;

        private readonly List<NeighborConnection> _neighborConnections = new List<NeighborConnection>();
        public Rigidbody2D rigidbody2DHere;

        private IAdjacentNodeScanner _adjacentNodeScanner;


        private void Awake() {
            _adjacentNodeScanner = GetComponent<IAdjacentNodeScanner>();
        }

        public float GetAdjacentNodeScanRadius() {
            return _adjacentNodeScanner.GetAdjacentNodeScanRadius();
        }

        public float GetCollisionRadius() {
            return _adjacentNodeScanner.GetCollisionRadius();
        }

        public void DistanceJointTo(GridNodeBehaviour otherNode) {
            foreach (NeighborConnection connection in _neighborConnections) {
                if (connection.neighbor == otherNode) {
                    // A second connection to the same neighbor would double its joints, and
                    // RemoveJointsWith would only remove the first set.
                    throw new UnityException("Neighbors can be connected only once");
                }
            }

            Vector3 relDirection = otherNode.transform.position - transform.position;

            NeighborConnection newConnection = new NeighborConnection();
            newConnection.neighbor = otherNode;

            // A weak node whose neighbor is not sticky gets a single center-to-center joint one
            // grid unit long. Every other case gets two joints, anchored on either side of the
            // center, perpendicular to the direction of the neighbor.
            if (data.isWeakConnecting && otherNode.data.StickyBubbleData == null) {
                newConnection.joints = new DistanceJoint2D[1];
                newConnection.joints[0] = SpawnDistanceJoint();
                SetupDistanceJoint(newConnection.joints[0], this, otherNode, Vector3.zero, GRID_UNIT_SIZE);
            } else {
                // Rotates relDirection by 90 degrees without normalizing it, so for a neighbor
                // exactly one unit away the offset is 0.25 long.
                Vector2 perpVec2 = new Vector2(-relDirection.y, relDirection.x);
                Vector2 offset = DOUBLE_JOINT_CENTER_OFFSET * perpVec2;

                newConnection.joints = new DistanceJoint2D[2];
                newConnection.joints[0] = SpawnDistanceJoint();
                newConnection.joints[1] = SpawnDistanceJoint();

                SetupDistanceJoint(newConnection.joints[0], this, otherNode, offset, DOUBLE_JOINT_DISTANCE);
                SetupDistanceJoint(newConnection.joints[1], this, otherNode, -offset, DOUBLE_JOINT_DISTANCE);
            }

            // Puts the node on the grid layer, which FindGridNodesInArea filters on when
            // onlyInGrid is set.
            gameObject.layer = LayerMask.NameToLayer(Layers.GRID);

            _neighborConnections.Add(newConnection);
        }

        public void RemoveJointsWith(GridNodeBehaviour otherBubble) {
            // Returns this node's joints toward otherBubble to the pool and drops that connection.
            // The neighbor's own side is left untouched, and a node that isn't a neighbor is
            // ignored.
            int foundIndex = -1;
            for (var index = 0; index < _neighborConnections.Count; index++) {
                NeighborConnection connection = _neighborConnections[index];
                if (connection.neighbor == otherBubble) {
                    foreach (DistanceJoint2D joint in connection.joints) {
                        DespawnDistanceJoint(joint);
                    }

                    foundIndex = index;
                    break;
                }
            }

            if (foundIndex >= 0) {
                _neighborConnections.RemoveAt(foundIndex);
            }
        }

        public void RemoveDistanceJoints() {
            // Each pass removes the last connection from both sides, so the list shrinks by one
            // each time and the loop ends when it is empty.
            while (_neighborConnections.Count > 0) {
                NeighborConnection connection = _neighborConnections[_neighborConnections.Count - 1];
                connection.neighbor.RemoveJointsWith(this);
                RemoveJointsWith(connection.neighbor);
            }
        }

        private static void SetupDistanceJoint(DistanceJoint2D joint, GridNodeBehaviour nodeFrom, GridNodeBehaviour nodeTo,
                Vector3 centerOffset, float distance) {
            joint.enabled = true;
            joint.enableCollision = false;
            joint.connectedBody = nodeTo.rigidbody2DHere;
            // The anchor is in this node's local space: its center shifted by centerOffset in
            // world space.
            joint.anchor = nodeFrom.transform.InverseTransformPoint(nodeFrom.transform.position + centerOffset);
            joint.connectedAnchor = Vector2.zero;
            joint.distance = distance;
            joint.maxDistanceOnly = false; // false, as we currently allow creating too close neighbours!
        }

        /// <summary>
        /// Culling disables every joint and makes the body kinematic and asleep; unculling
        /// re-enables the joints and wakes the body.
        /// </summary>
        public void SetIsCulled(bool isCulled) {
            foreach (NeighborConnection connection in _neighborConnections) {
                foreach (DistanceJoint2D joint in connection.joints) {
                    joint.enabled = !isCulled;
                }
            }

            rigidbody2DHere.isKinematic = isCulled;

            if (isCulled) {
                rigidbody2DHere.Sleep();
            } else {
                rigidbody2DHere.WakeUp();
            }
        }

        /// <summary>
        /// Takes the last pooled joint, or adds a new component when the pool is empty;
        /// SetupDistanceJoint is what enables it.
        /// </summary>
        private DistanceJoint2D SpawnDistanceJoint() {
            DistanceJoint2D joint = null;
            if (_jointsPool.Count > 0) {
                joint = _jointsPool[_jointsPool.Count - 1];
                _jointsPool.RemoveAt(_jointsPool.Count - 1);
            } else {
                joint = gameObject.AddComponent<DistanceJoint2D>();
            }

            return joint;
        }
        
        private void DespawnDistanceJoint(DistanceJoint2D joint) {
            joint.enabled = false;
            _jointsPool.Add(joint);
        }
    }
    

    /// <summary>
    /// One side of a link: the neighbor plus the one or two joints this node owns toward it.
    /// </summary>
    public class NeighborConnection {

        public GridNodeBehaviour neighbor;
        public DistanceJoint2D[] joints;
    }
}
