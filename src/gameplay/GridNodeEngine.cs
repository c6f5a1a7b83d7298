/*
 * Bridges GridNodeData to its GridNodeBehaviour for commands. It joins and separates nodes with
 * joints, applies culling, runs physics-based area queries, reads positions and velocities,
 * applies impulses and snaps a node against a target. Each call looks up the behaviour from the
 * data with GetBehaviourFromData and works on its transform, rigidbody or colliders. SnapGridNode
 * searches in three steps. First, the target's neighbor nearest the colliding node sets a
 * reference direction. Next, the other slots around the target at 60-degree steps are tested for
 * free space. Finally, the nearest free slot wins, with a fallback just outside the target.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;
using alsanor.spiritbubbles.foundation;


namespace alsanor.spiritbubbles.gameplay {
    /// <summary>
    /// The grid node queries and joint operations that commands call; GridNodeEngine implements them.
    /// </summary>
    public interface IGridNodeEngine : IBaseEngine {
        void ConnectNodes(List<GridNodeEngine.ConnectNodesVO> connections);
        void ConnectNodes(GridNodeData node1, GridNodeData node2);
        void DisconnectNode(GridNodeData gridNodeData);
        void SetIsCulled(GridNodeData gridNodeData, bool isCulled);
        List<GridNodeData> FindGridNodesInArea(CircularAreaVO area, bool onlyInGrid);
        List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData, float scanRadiusCoefficient, bool onlyInGrid);
        List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData, bool onlyInGrid);
        Vector3 GetGridNodePosition(GridNodeData gridNodeData);
        Vector2 GetFakeCollisionForcedPoweredVelocity(GridNodeData data);
        void ApplyForceToGridNode(GridNodeData nodeData, Vector2 force);
        void SnapGridNode(GridNodeData collidingNode, GridNodeData targetNode);
    }


    public class GridNodeEngine : BaseEngine, IGridNodeEngine {
        /// <summary>
        /// Multiplier on a node's velocity in GetFakeCollisionForcedPoweredVelocity; a velocity of
        /// (1, 2) gives (5, 10).
        /// </summary>
        private const float FAKE_COLLISION_FORCE_POWER = 5;
        
        
        public GridNodeEngine() {

        }

        public void ConnectNodes(List<ConnectNodesVO> connections) {
            foreach (ConnectNodesVO connection in connections) {
                ConnectNodes(connection.node1, connection.node2);
            }
        }

        public void ConnectNodes(GridNodeData node1, GridNodeData node2) {
            GridNodeBehaviour behaviour1 = GetBehaviourFromData<GridNodeBehaviour>(node1);
            GridNodeBehaviour behaviour2 = GetBehaviourFromData<GridNodeBehaviour>(node2);

            // Checked before either side is joined, so a missing behaviour never leaves a
            // half-made link.
            if (behaviour1 == null || behaviour2 == null) {
                throw new UnityException("Can't connect nodes that have no behaviour attached");
            }
            
            // Both calls are needed because each behaviour stores only its own side. Connecting
            // the same pair twice throws from the first DistanceJointTo.
            behaviour1.DistanceJointTo(behaviour2);
            behaviour2.DistanceJointTo(behaviour1);
        }

        public void DisconnectNode(GridNodeData gridNodeData) {
            GridNodeBehaviour gridNodeBehaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);

            // Removes the joints on this node and on every neighbor it was joined to.
            gridNodeBehaviour.RemoveDistanceJoints();
        }

        public void SetIsCulled(GridNodeData gridNodeData, bool isCulled) {
            GridNodeBehaviour gridNodeBehaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);
            gridNodeBehaviour.SetIsCulled(isCulled);
            BubbleData bubbleData = gridNodeData.BubbleData;
            if (bubbleData != null) {
                // Nodes that wrap a bubble also cull the bubble's appearance; other kinds of node
                // change physics only.
                GetBehaviourFromData<BubbleBehaviour>(bubbleData).SetAppearanceIsCulled(isCulled);
            }
        }

        public List<GridNodeData> FindGridNodesInArea(CircularAreaVO area, bool onlyInGrid) {
            List<GridNodeData> gridNodesInArea = new List<GridNodeData>();
            Collider2D[] collidersInArea;

            if (onlyInGrid) {
                // Limits the overlap test to colliders on the grid layer, which DistanceJointTo
                // sets once a node gets a neighbor link.
                collidersInArea = Physics2D.OverlapCircleAll(area.center, area.radius, (1 << LayerMask.NameToLayer(Layers.GRID)));
            } else {
                collidersInArea = Physics2D.OverlapCircleAll(area.center, area.radius);
            }
            
            // Trimming down to nodes only
            foreach (Collider2D colliderInArea in collidersInArea) {
                // Colliders whose tag isn't connectable to the grid are skipped; every other
                // collider is expected to carry a GridNodeBehaviour.
                if (colliderInArea.gameObject.tag.IsConnectableToGrid()) {
                    GridNodeBehaviour nodeBehaviour = (GridNodeBehaviour) colliderInArea.GetComponent<GridNodeBehaviour>();
                    gridNodesInArea.Add(nodeBehaviour.data);
                }
            }

            return gridNodesInArea;
        }

        public List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData, float scanRadiusCoefficient, bool onlyInGrid) {
            GridNodeBehaviour bubbleBehaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);
            //HACK: use a struct for creating the circular area in order to avoid the Pool provider boundaries - we apply it only for a small struct 
            CircularAreaVO circularArea = new CircularAreaVO() {
                center = bubbleBehaviour.transform.position,
                radius = bubbleBehaviour.GetAdjacentNodeScanRadius() * scanRadiusCoefficient
            };
            List<GridNodeData> gridNodesInArea = FindGridNodesInArea(circularArea, onlyInGrid);
            // The node's own collider sits at the circle's center, so it is removed from the
            // result; Remove does nothing if it isn't there.
            gridNodesInArea.Remove(gridNodeData);

            return gridNodesInArea;
        }

        public List<GridNodeData> GetSurroundingNodes(GridNodeData gridNodeData, bool onlyInGrid) {
            // Scans at the standard adjacent radius, with a coefficient of 1.
            return GetSurroundingNodes(gridNodeData, 1f, onlyInGrid);
        }

        public Vector3 GetGridNodePosition(GridNodeData gridNodeData) {
            GridNodeBehaviour behaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);
            return behaviour.transform.position;
        }

        public Vector2 GetNodeVelocity(GridNodeData data) {
            return GetBehaviourFromData<GridNodeBehaviour>(data).rigidbody2DHere.velocity;
        }

        public Vector2 GetFakeCollisionForcedPoweredVelocity(GridNodeData data) {
            return GetNodeVelocity(data) * FAKE_COLLISION_FORCE_POWER;
        }

        public void ApplyForceToGridNode(GridNodeData nodeData, Vector2 force) {
            GridNodeBehaviour targetNodeBehaviour = GetBehaviourFromData<GridNodeBehaviour>(nodeData);

            // Impulse mode applies the whole force at once, changing the velocity by force divided
            // by mass.
            targetNodeBehaviour.rigidbody2DHere.AddForce(force, ForceMode2D.Impulse);
        }

        public void SnapGridNode(GridNodeData collidingNode, GridNodeData targetNode) {
            GridNodeBehaviour collidingNodeBehaviour = GetBehaviourFromData<GridNodeBehaviour>(collidingNode);
            GridNodeBehaviour targetNodeBehaviour = GetBehaviourFromData<GridNodeBehaviour>(targetNode);

            // Returns null when the target has no adjacent nodes. That leaves the candidate list
            // empty and forces the fallback in FindSnapPosition.
            Transform closestTargetNeighbor = FindClosestTargetNeighbor(collidingNodeBehaviour, targetNodeBehaviour);
            List<Vector3> potentialSnapPositions = FindPotentialSnapPositions(closestTargetNeighbor, targetNodeBehaviour, collidingNodeBehaviour);

            Vector3 snapPosition = FindSnapPosition(potentialSnapPositions, targetNodeBehaviour, collidingNodeBehaviour);

            // Only the transform is moved; no joints are created here, and the body's velocity is
            // left as it is.
            collidingNodeBehaviour.transform.position = snapPosition;
        }

        private Transform FindClosestTargetNeighbor(GridNodeBehaviour collidingNode, GridNodeBehaviour targetNodeBehaviour) {
            Transform closestTargetNeighbor = null;
            float bestDistance = float.MaxValue; 
            foreach (GridNodeData gridNodeData in targetNodeBehaviour.data.adjacentNodes) {
                GridNodeBehaviour neighborBehaviour = GetBehaviourFromData<GridNodeBehaviour>(gridNodeData);

                float distance = Vector3.Distance(neighborBehaviour.transform.position, collidingNode.transform.position);
                if (distance < bestDistance) {
                    bestDistance = distance;
                    closestTargetNeighbor = neighborBehaviour.transform;
                }
            }

            return closestTargetNeighbor;
        }

        private List<Vector3> FindPotentialSnapPositions(Transform closestTargetNeighbor, GridNodeBehaviour targetNode, GridNodeBehaviour collidingNode) {
            List<Vector3> potentialSnapPositions = new List<Vector3>();

            if (closestTargetNeighbor != null) {
                float targetNodeCollisionRadius = targetNode.GetCollisionRadius();
                // Checks a circle 5% smaller than the collision radius, so a collider that only
                // touches the slot's edge doesn't block it.
                float nodeScanRadius = targetNodeCollisionRadius * 0.95f;
                // Uses the full offset to the neighbor, so every candidate lies at the same
                // distance from the target as that neighbor.
                Vector3 relDirection = closestTargetNeighbor.position - targetNode.transform.position;
                // Rotations 1 to 5 give 60 to 300 degrees; 0 is skipped because that slot holds
                // the neighbor itself. Example: a neighbor at (1, 0) from the target gives five
                // candidates, each one unit away.
                for (int rotation = 1; rotation <= 5; rotation++) {
                    Vector3 direction = Quaternion.Euler(0, 0, rotation * 60) * relDirection;
                    Vector3 potentialPos = targetNode.transform.position + direction;
                    // Slots more than two collision radii from the colliding node are skipped;
                    // with a radius of 0.5 the limit is 1 unit.
                    var maxDistance = 2f * targetNodeCollisionRadius;
                    if (Vector3.Distance(potentialPos, collidingNode.transform.position) > maxDistance) {
                        continue;
                    }

                    bool freeSpace = true;
                    Collider2D[] collidersInArea = Physics2D.OverlapCircleAll(potentialPos, nodeScanRadius);
                    foreach (Collider2D collider in collidersInArea) {
                        // The target and the colliding node never block a slot; any other collider
                        // blocks it unless its tag says it doesn't.
                        if (!collider.tag.DoesNotBlockGridNodeSnap() && collider.gameObject != targetNode.gameObject && collider.gameObject != collidingNode.gameObject) {
                            freeSpace = false;
                            break;
                        }
                    }

                    if (freeSpace) {
                        potentialSnapPositions.Add(potentialPos);
                    }
                }
            }

            return potentialSnapPositions;
        }

        private Vector3 FindSnapPosition(List<Vector3> potentialSnapPositions, GridNodeBehaviour targetNode, GridNodeBehaviour collidingNode) {
            Vector3 snapPosition;
            float targetNodeCollisionRadius = targetNode.GetCollisionRadius();
            // The free slot nearest the colliding node's current position wins, and a tie keeps
            // the slot found first.
            if (potentialSnapPositions.Count > 0) {
                Vector3 bestPosition = new Vector3();
                float bestDistance = float.MaxValue;

                foreach (Vector3 potentialPosition in potentialSnapPositions)
                {
                    float currentDistance = Vector3.Distance(potentialPosition, collidingNode.transform.position);
                    if (currentDistance < bestDistance) {
                        bestDistance = currentDistance;
                        bestPosition = potentialPosition;
                    }
                }

                snapPosition = bestPosition;
            } else {
                // With no free slot, the node goes two collision radii from the target, along the
                // line toward where it is now. Example: radius 0.5, colliding node at (0, 3) and
                // target at the origin gives (0, 1). If the two centers coincide, Normalize yields
                // zero and the node lands on the target's center.
                Vector3 directionVec = collidingNode.transform.position - targetNode.transform.position;
                directionVec.Normalize();
                snapPosition = targetNode.transform.position + 2 * targetNodeCollisionRadius * directionVec;
            }

            return snapPosition;
        }


        /// <summary>
        /// A pair of nodes for the batched ConnectNodes; each pair is joined as the two-node
        /// overload does it.
        /// </summary>
        public struct ConnectNodesVO {
            public GridNodeData node1;
            public GridNodeData node2;
            
            public ConnectNodesVO(GridNodeData node1, GridNodeData node2) {
                this.node1 = node1;
                this.node2 = node2;
            }
        }
    }
}
