/*
 * Explodes the already-dropped nodes around a grid node, leaving out one given node, with the
 * IntersectionOnSnapToGrid reason; nothing happens if none remain.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	public class RemoveIntersectingSingleGridNodesCommand : BaseNoAllocCommand
	{
		[Inject]
		public IGridNodeEngine _gridNodeEngine { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(GridNodeData gridNode, GridNodeData ignoredNode)
		{
			List<GridNodeData> surroundingNodes = _gridNodeEngine.GetSurroundingNodes(gridNode, false);
			List<GridNodeData> droppedNodes = surroundingNodes.FindAll(g => g.isDropped);
			// Remove takes out only the first match, so ignoredNode is excluded once.
			if(droppedNodes.Contains(ignoredNode))
			{
				droppedNodes.Remove(ignoredNode);
			}

			if(droppedNodes.Count > 0)
			{
				_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(droppedNodes, GridNodesExplosionReason.IntersectionOnSnapToGrid));
			}
		}
	}
}
