/*
 * Base for commands that change grid nodes, with helpers that cut a node out of the grid and,
 * optionally, remove it from the level and from physics culling.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public abstract class UpdateGridNodesCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { get; set; }// WORKAROUND: this is a getter to enforce the use of [Inject] annotation by other constructors. Otherwise the inject will silently fail. See https://github.com/strangeioc/strangeioc/issues/290

		[Inject]
		public IGridNodeEngine _gridNodeEngine { protected get; set; }

		[Inject]
		public LevelModel _levelModel { protected get; set; }

		[Inject]
		public PhysicsCullingModel _physicsCullingModel { protected get; set; }

		protected void DisconnectGridNode(GridNodeData gridNodeData)
		{
			// Adjacency is removed in both directions, so flood fills from other nodes can no
			// longer reach this one.
			foreach(GridNodeData adjacentNode in gridNodeData.adjacentNodes)
			{
				adjacentNode.adjacentNodes.Remove(gridNodeData);
			}
			gridNodeData.adjacentNodes.Clear();

			// Always reads index 0, so DestroyRopeCommand must take the rope out of attachedRopes
			// or this loop does not end.
			while(gridNodeData.attachedRopes.Count > 0)
			{
				RopeData ropeData = gridNodeData.attachedRopes[0];
				_gameplayNoAllocCommands.DestroyRopeCommand.Execute(ropeData);
			}

			foreach(GridGroupBlock gridGroupBlock in gridNodeData.groupsThisIsIn)
			{
				gridGroupBlock.GridNodeWasDisconnected(gridNodeData);
			}

			_gridNodeEngine.DisconnectNode(gridNodeData);
		}

		protected void DisconnectAndRemoveNode(GridNodeData gridNodeData)
		{
			DisconnectGridNode(gridNodeData);
			// Unlike DisconnectGridNode alone, this takes the node out of gridNodeList, so state
			// rebuilds and drop checks stop visiting it.
			_levelModel.gridNodeList.Remove(gridNodeData);
			_physicsCullingModel.RemoveGridNode(gridNodeData);
		}
	}
}
