/*
 * Drops a set of grid nodes off the grid. Each node is flagged as dropped and cut from its
 * neighbours, and its bubble is handed to the matching engine to fall; score, balloons, objectives
 * and power-ups are then processed. The work sits between Begin and End state-change commands. The
 * nested DropUnhingedGridNodesCommand call can come back here, but the state is rebuilt only at
 * the outermost End.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.gameplay
{
	public class DropGridNodesCommand : UpdateGridNodesCommand
	{
		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		[Inject]
		public IBubblesEngine _bubblesEngine { protected get; set; }

		[Inject]
		public IIronBubbleEngine _ironBubbleEngine { private get; set; }

		[Inject]
		public ITurbineEngine _turbineEngine { private get; set; }

		[Inject]
		public IStickyBubbleEngine _stickyBubbleEngine { private get; set; }

		public void Execute(List<GridNodeData> gridNodes)
		{
			// An empty list does nothing, not even a state rebuild.
			if(gridNodes.Count > 0)
			{
				_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();

				DisconnectNodes(gridNodes);

				_gameplayNoAllocCommands.UpdateScoreCommand.Execute(gridNodes, ScoreEarningReason.Drop, GridNodesExplosionReason.FallingBubbleExpired);
				_gameplayNoAllocCommands.DestroyConnectedLiftingBalloonsCommand.Execute(gridNodes);
				_gameplayNoAllocCommands.CollectObjectiveCollectiblesCommand.Execute(gridNodes);
				_gameplayNoAllocCommands.ActivatePowerUpsCommand.Execute(gridNodes, UnityEngine.Vector2.zero);	// on drop we don't care about the impact where, because bubbles are not hit
				// Runs after the nodes are flagged and disconnected, so its flood fill skips them
				// and finds only nodes newly left without an anchor.
				_gameplayNoAllocCommands.DropUnhingedGridNodesCommand.Execute();
				_gameplayStateModel.isDirty = true;
				_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
			}
		}

		private void DisconnectNodes(List<GridNodeData> droppingNodes)
		{
			// Only the first non-null of plain, iron and sticky bubble is dropped per node, but
			// turbines are notified for every node.
			foreach(GridNodeData gridNodeData in droppingNodes)
			{
				gridNodeData.isDropped = true;
				DisconnectGridNode(gridNodeData);

				if(gridNodeData.BubbleData != null)
				{
					BubbleDataHelper.MakeFalling(gridNodeData.BubbleData);
					_bubblesEngine.DropBubble(gridNodeData.BubbleData);
				}
				else
				if(gridNodeData.IronBubbleData != null)
				{
					_ironBubbleEngine.DropIronBubble(gridNodeData.IronBubbleData);
				}
				else
				if(gridNodeData.StickyBubbleData != null)
				{
					_stickyBubbleEngine.DropStickyBubble(gridNodeData.StickyBubbleData);
				}

				_turbineEngine.OnTurbineFall(gridNodeData.turbines);
			}
		}
	}
}
