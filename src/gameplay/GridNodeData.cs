/*
 * Data for one grid node: its links to adjacent and rope-connected nodes, its attached rope,
 * balloon, turbine and group lists, its state flags and its culling info. The constructor records
 * the concrete kind of the wrapped IGridNodeData through typed properties.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
    public class GridNodeData : BehaviourData<GridNodeBehaviour> {

        public bool isOnScreen;
        public bool isWeakConnecting;
        public bool isDropped;
        
        public List<GridNodeData> adjacentNodes = new List<GridNodeData>(6);

        public List<GridNodeData> ropeConnectedNodes = new List<GridNodeData>();
        public List<RopeData> attachedRopes = new List<RopeData>();
        public List<LiftingBalloonData> attachedBalloons = new List<LiftingBalloonData>();
        public List<TurbineData> turbines = new List<TurbineData>();
        public List<TurbineData> cloggedTurbines = new List<TurbineData>();
        public List<GridGroupBlock> groupsThisIsIn = new List<GridGroupBlock>();

        public BubbleData BubbleData { get; private set; }

        public IronBubbleData IronBubbleData { get; private set; }

        public ObjectiveCollectibleData ObjectiveCollectibleData { get; private set; }

        public StickyBubbleData StickyBubbleData { get; private set; }

        public PhysicsCullingInfo<GridNodeData> physicsCullingInfo = new PhysicsCullingInfo<GridNodeData>();

        /// <summary>
        /// Each property is filled by an "as" cast, so it stays null unless data is of that type.
        /// </summary>
        public GridNodeData(IGridNodeData data) {
            BubbleData = data as BubbleData;
            IronBubbleData = data as IronBubbleData;
            ObjectiveCollectibleData = data as ObjectiveCollectibleData;
            StickyBubbleData = data as StickyBubbleData;
        }

        /// <summary>
        /// Counts both grid adjacency and rope links, so a node held only by a rope still counts as
        /// connected.
        /// </summary>
        public bool IsConnectedToOtherNodes {
            get { return adjacentNodes.Count > 0 || ropeConnectedNodes.Count > 0; }
        }
        
        /// <summary>
        /// Searches only node1's adjacency list, so the answer matches AreNeighbors(node2, node1)
        /// only while both lists are kept in step.
        /// </summary>
        public static bool AreNeighbors(GridNodeData node1, GridNodeData node2) {
            bool areNeighbors = false;
            
            foreach (GridNodeData neighborData in node1.adjacentNodes) {
                if (neighborData == node2) {
                    areNeighbors = true;
                    break;
                }
            }
            
            return areNeighbors;
        }
    }
}
