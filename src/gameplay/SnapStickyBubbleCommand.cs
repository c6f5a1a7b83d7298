/*
 * Connects a sticky bubble's grid node to another node. The work sits between the begin and end
 * gameplay state change commands and marks the model dirty. If one node has no neighbours and no
 * pigeon house, it is first snapped onto the other node. Its velocity is read before the snap and
 * applied again after the nodes are connected. A snap sound plays with a random value between 0.7
 * and 1.
 */
using System;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class SnapStickyBubbleCommand : BaseNoAllocCommand
	{
		/// <summary>
		/// Left at its default, this means no snap and null nodes.
		/// </summary>
		private struct PotentialSnapResult
		{
			public bool shouldSnap;

			public GridNodeData snappingNode;

			public GridNodeData targetNode;
		}

		[Inject]
		public IGridNodeEngine _gridNodeEngine { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute(GridNodeData stickyNode, GridNodeData otherNode)
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			SnapNodes(stickyNode, otherNode);
			alsanor.spiritbubbles.application.PlaySoundCommand.Data signal = default(alsanor.spiritbubbles.application.PlaySoundCommand.Data).ConfigureAsSFX(Sounds.Gameplay.BUBBLE_SNAP, UnityEngine.Random.Range(0.7f, 1f), 1f, 1);
			_gameplayNoAllocCommands.PlaySoundCommand.Execute(signal);
			_gameplayStateModel.isDirty = true;
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void SnapNodes(GridNodeData node1, GridNodeData node2)
		{
			PotentialSnapResult potentialSnap = GetPotentialSnap(node1, node2);
			Vector2 vector = Vector2.zero;
			if (potentialSnap.shouldSnap)
			{
				// The velocity is read before SnapGridNode moves the node and applied only after
				// ConnectGridNodes.
				vector = _gridNodeEngine.GetFakeCollisionForcedPoweredVelocity(potentialSnap.snappingNode);
				_gridNodeEngine.SnapGridNode(potentialSnap.snappingNode, potentialSnap.targetNode);
				// isDropped is checked here, before ConnectGridNodes clears it on both nodes.
				if (node1.isDropped)
				{
					_gameplayNoAllocCommands.RemoveIntersectingSingleGridNodesCommand.Execute(node1, node2);
				}
				if (node2.isDropped)
				{
					_gameplayNoAllocCommands.RemoveIntersectingSingleGridNodesCommand.Execute(node2, node1);
				}
			}
			ConnectGridNodes(node1, node2);
			if (potentialSnap.shouldSnap)
			{
				_gridNodeEngine.ApplyForceToGridNode(potentialSnap.snappingNode, vector);
			}
		}

		/// <summary>
		/// Clears both dropped flags, puts any bubbles into Grid state and adds each node to the
		/// other's adjacency list. Duplicates are not checked here; the engine dispatches only for
		/// nodes not yet adjacent.
		/// </summary>
		private void ConnectGridNodes(GridNodeData node1, GridNodeData node2)
		{
			node1.isDropped = false;
			node2.isDropped = false;
			if (node1.BubbleData != null)
			{
				node1.BubbleData.state = BubbleState.Grid;
			}
			if (node2.BubbleData != null)
			{
				node2.BubbleData.state = BubbleState.Grid;
			}
			node1.adjacentNodes.Add(node2);
			node2.adjacentNodes.Add(node1);
			_gridNodeEngine.ConnectNodes(node1, node2);
		}

		/// <summary>
		/// node1 is preferred. If both are isolated, node1 snaps to node2. If neither qualifies,
		/// nothing moves and the nodes are only connected.
		/// </summary>
		private static PotentialSnapResult GetPotentialSnap(GridNodeData node1, GridNodeData node2)
		{
			PotentialSnapResult result = default(PotentialSnapResult);
			if (node1.adjacentNodes.Count == 0 && !IsConnectedToPigeonHouse(node1))
			{
				result.shouldSnap = true;
				result.snappingNode = node1;
				result.targetNode = node2;
			}
			else if (node2.adjacentNodes.Count == 0 && !IsConnectedToPigeonHouse(node2))
			{
				result.shouldSnap = true;
				result.snappingNode = node2;
				result.targetNode = node1;
			}
			return result;
		}

		private static bool IsConnectedToPigeonHouse(GridNodeData gridnode)
		{
			return gridnode.BubbleData != null && gridnode.BubbleData.pigeonHouse != null;
		}
	}
}
