using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Links newly placed grid nodes to their neighbours, extends same-colour links for matches,
    /// registers each pair once with the engine, and marks the state dirty.
    /// </summary>
    public class CreateConnectionsCommand : BaseNoAllocCommand
    {
        private const int MIN_BUBBLE_COUNT_FOR_EXPLOSIONS = 3;

        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }

        [Inject] public GridNodeHashSetPool _gridNodeHashSetPool { private get; set; }
        
        public void Execute(List<GridNodeData> gridNodeList, float scanRadiusCoefficient = 1)
        {
            // Only a capacity hint; the list grows past it when nodes have more neighbours.
            var connectionsToCreate = new List<GridNodeEngine.ConnectNodesVO>(gridNodeList.Count * 6);
            // Keeps the first scan's results so the second pass reuses them instead of querying
            // again.
            var surroundingNodesMap = new Dictionary<GridNodeData, List<GridNodeData>>();
            
            //scan for neighbors and collect one list of node pairs for all which are neighbors and add connections from the reverse(in other words every neighborhood relationship
            //will have both 1->2 and 2->1 added to our list), later first passes the connections will be added way too many times,
            //but it doesn't affect game play (only minor performance decrease while we do other stuff)
	        foreach (var gridNode in gridNodeList)
            {
                var surroundingNodes = _gridNodeEngine.GetSurroundingNodes(gridNode, scanRadiusCoefficient, true);
                CreateGridNodeConnection(gridNode, surroundingNodes, ref connectionsToCreate);
                surroundingNodesMap[gridNode] = surroundingNodes;
            }

            //check only connected neighbors for exploding bubbles. doing this in a second pass means that we won't have created too many neighbors anymore. 
	        foreach (var gridNode in gridNodeList)
            {
                var surroundingNodes = surroundingNodesMap[gridNode];
	            CheckConnectedAdjacentNodesForExplosions(gridNode, surroundingNodes, ref connectionsToCreate);
            }

            //store only one connection per bubble pair in engine
            CreateOneConnectionPerBubblePairInEngine(connectionsToCreate);

            _gameplayStateModel.isDirty = true;
        }
        
        private void CreateGridNodeConnection(GridNodeData gridNodeData, List<GridNodeData> adjacentGridNodes, ref List<GridNodeEngine.ConnectNodesVO> connectionsToCreate)
        {
            if (gridNodeData.BubbleData != null)
            {
                // A node without a bubble links to every neighbour regardless of colour.
                CreateBubbleConnection(gridNodeData.BubbleData, adjacentGridNodes, ref connectionsToCreate);
            }
            else
            {
                ConnectGridNodes(gridNodeData, adjacentGridNodes);
                AddConnectionsFromAdjacentNodes(gridNodeData, ref connectionsToCreate);
            }
        }

        /// <summary>
        /// For each same-coloured neighbour already linked to this node, it also links that
        /// neighbour to its own same-coloured neighbours, which carries a match one step further
        /// out.
        /// </summary>
        private void CheckConnectedAdjacentNodesForExplosions(GridNodeData gridNodeData, List<GridNodeData> adjacentGridNodes, ref List<GridNodeEngine.ConnectNodesVO> connectionsToCreate)
        {
            foreach (var adjacentNodeData in adjacentGridNodes)
            {
                bool bubblesAreInvolvedAndConnected = adjacentNodeData.BubbleData != null && gridNodeData.BubbleData != null;
                
                if (bubblesAreInvolvedAndConnected 
                 && gridNodeData.BubbleData.color == adjacentNodeData.BubbleData.color 
                 && gridNodeData.adjacentNodes.Contains(adjacentNodeData))
                {
	                var secondAdjacentNodeDataList = _gridNodeEngine.GetSurroundingNodes(adjacentNodeData, true);
                    
	                foreach (var secondAdjacentNodeData in secondAdjacentNodeDataList)
	                {
		                if (secondAdjacentNodeData.BubbleData != null 
		                    && secondAdjacentNodeData.BubbleData.color == adjacentNodeData.BubbleData.color 
		                    && !secondAdjacentNodeData.adjacentNodes.Contains(adjacentNodeData))
		                {
			                ConnectNeighborElements(adjacentNodeData, secondAdjacentNodeData);
			                connectionsToCreate.Add(new GridNodeEngine.ConnectNodesVO(adjacentNodeData, secondAdjacentNodeData));
		                }
	                }
                }
            }
        }

        private void AddConnectionsFromAdjacentNodes(GridNodeData gridNodeData, ref List<GridNodeEngine.ConnectNodesVO> connectionsToCreate)
        {
            foreach (var adjacentNode in gridNodeData.adjacentNodes)
            {
                connectionsToCreate.Add(new GridNodeEngine.ConnectNodesVO(gridNodeData, adjacentNode));
            }
        }

        private void CreateBubbleConnection(BubbleData bubble, List<GridNodeData> adjacentGridNodes, ref List<GridNodeEngine.ConnectNodesVO> connectionsToCreate)
        {
            // A falling bubble links only to same-coloured neighbours, and only when they form a
            // match; any other bubble links to all neighbours.
            if (bubble.state == BubbleState.Falling)
            {
                ConnectFallingBubbleForExplosion(bubble, adjacentGridNodes);
            }
            else
            {
                ConnectGridNodes(bubble.GridNodeData, adjacentGridNodes);
            }

            // A falling bubble that gained at least one link becomes a grid bubble. This runs
            // before the physics update so that the physics sees the new state.
            if (bubble.GridNodeData.IsConnectedToOtherNodes)
            { 
                bubble.state = BubbleState.Grid;
            }

            //store all connections since this bubble might be in an explosion later
            AddConnectionsFromAdjacentNodes(bubble.GridNodeData, ref connectionsToCreate);

            _bubblesEngine.UpdateBubblePhysicsConfiguration(bubble);
        }

        /// <summary>
        /// When a new bubble was connected, check its neighbors if it's color is the same and if a color flood fill from there results in three
        /// connected bubbles, connect them all to signal there was a match but don't reset their state. The point is that if another set of
        /// bubbles would connect to such a second bubble for an explosion with this one, the other bubbles shouldn't be affected radically.
        /// </summary>
        private void ConnectFallingBubbleForExplosion(BubbleData bubble, List<GridNodeData> adjacentGridNodes)
        {
            var floodFill = new ColorFloodFill();
            var output = _gridNodeHashSetPool.Spawn();
            
            var connectedBubbles = new List<BubbleData>(6);
            // Starts at 1 to count the bubble itself. For example, one neighbour whose fill
            // returns 2 nodes gives 1 + 2 = 3, which is enough to link.
            var matchSum = 1;

            foreach (var adjacentGridNode in adjacentGridNodes)
            {
                var adjacentBubble = adjacentGridNode.BubbleData;
                // Skips neighbours that are already linked and neighbours of another colour.
                if (adjacentBubble != null && !bubble.GridNodeData.adjacentNodes.Contains(adjacentBubble.GridNodeData) && adjacentBubble.color == bubble.color)
                {
                    floodFill.FillFrom(adjacentGridNode, output);
                    matchSum += output.Count;
                    // Cleared so that each fill counts only its own nodes. The pooled set is
                    // returned once the loop ends.
                    output.Clear();
                    connectedBubbles.Add(adjacentBubble);
                }
            }

            _gridNodeHashSetPool.Despawn(output);
            
            if (matchSum >= MIN_BUBBLE_COUNT_FOR_EXPLOSIONS)
            {
                foreach (var connectedBubble in connectedBubbles)
                {
                    ConnectNeighborElements(bubble.GridNodeData, connectedBubble.GridNodeData);
                }
            }
        }

        /// <summary>
        /// Links are kept symmetric, so checking one side is enough to avoid the throw in
        /// ConnectNeighborElements.
        /// </summary>
        private static void ConnectGridNodes(GridNodeData gridNode, List<GridNodeData> adjacentGridNodes)
        {
            foreach (var adjacentGridNode in adjacentGridNodes)
            {
                if (!gridNode.adjacentNodes.Contains(adjacentGridNode))
                {
                    ConnectNeighborElements(gridNode, adjacentGridNode);
                }
            }
        }

        /// <summary>
        /// Adds the link both ways. If node2 already lists node1, it throws after node1 has been
        /// changed.
        /// </summary>
        private static void ConnectNeighborElements(GridNodeData node1, GridNodeData node2)
        {
            node1.adjacentNodes.Add(node2);

            if (node2.adjacentNodes.Contains(node1))
            {
                throw new UnityException("Bubble didn't have a neigbor but the neighbor had it");
            }

            node2.adjacentNodes.Add(node1);
        }

        /// <summary>
        /// A pair counts as a duplicate only when a kept entry has the same two nodes in reverse
        /// order. The cost grows with the square of the list length.
        /// </summary>
        private void CreateOneConnectionPerBubblePairInEngine(List<GridNodeEngine.ConnectNodesVO> connectionsToCreate)
        {
            var finalConnectionsToCreate = new List<GridNodeEngine.ConnectNodesVO>(connectionsToCreate.Count / 2);
            
            for (int i = 0; i < connectionsToCreate.Count; i++)
            {
                bool isDuplicate = false;
                for (int j = 0; j < finalConnectionsToCreate.Count; j++)
                {
                    if (finalConnectionsToCreate[j].node1 == connectionsToCreate[i].node2 && finalConnectionsToCreate[j].node2 == connectionsToCreate[i].node1)
                    {
                        isDuplicate = true;
                        break;
                    }
                }

                if (!isDuplicate)
                {
                    finalConnectionsToCreate.Add(connectionsToCreate[i]);
                }
            }

            _gridNodeEngine.ConnectNodes(finalConnectionsToCreate);
        }
    }
}
