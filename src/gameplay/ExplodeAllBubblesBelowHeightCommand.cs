/*
 * Explodes every grid node that holds a bubble and sits at or below a given world height.
 * Positions come from the grid node engine. All matches are sent together as one fire-objective
 * room-cleared explosion.
 */
using UnityEngine;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public class ExplodeAllBubblesBelowHeightCommand: BaseNoAllocCommand
	{
		[Inject] public LevelModel _levelModel { private get; set; }

		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }

		public void Execute(float height)
		{
			ClearScreen(height);
		}

		private void ClearScreen(float height)
		{
			List<GridNodeData> explodingNodes = new List<GridNodeData>();

			// Goes through every node in the level, including empty ones, and reads each node's
			// position from the engine.
			foreach (var gridNode in _levelModel.gridNodeList)
			{
				var position = _gridNodeEngine.GetGridNodePosition(gridNode);

				// The comparison is inclusive, so a bubble exactly at the height is exploded;
				// nodes without a bubble are skipped.
				if (gridNode.BubbleData != null && position.y <= height)
				{
					explodingNodes.Add(gridNode);
				}
			}

			// When nothing lies below the height, no explosion command is issued.
			if (explodingNodes.Count > 0)
		    {
		        _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(explodingNodes, GridNodesExplosionReason.FireObjectiveRoomCleared));
		    }
		}
	}
}
