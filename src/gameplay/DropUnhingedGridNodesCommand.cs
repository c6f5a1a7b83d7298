/*
 * Finds and drops every group of connected grid nodes that contains no anchor, meaning a bubble
 * with a hinge or a pigeon house. Hinges whose bubble has lost all its connections are destroyed
 * first. The remaining nodes are then partitioned by flood fill, and every anchorless group is
 * passed to DropGridNodesCommand.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.gameplay
{
	public class DropUnhingedGridNodesCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public LevelModel _levelModel { private get; set; }

		[Inject]
		public GridNodeHashSetPool _gridNodeHashSetPool { private get; set; }

		public void Execute()
		{
			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();

			RemoveSolitaryHinges();
			
			// Working copy of every node; each group is removed from it as it is examined, so
			// every group is visited once.
			HashSet<GridNodeData> nodesToDrop = new HashSet<GridNodeData>(_levelModel.gridNodeList);
			List<GridNodeData> gridNodesToDrop = FindGridNodesToDrop(nodesToDrop);
			if(gridNodesToDrop.Count > 0)
			{
				_gameplayNoAllocCommands.DropGridNodesCommand.Execute(gridNodesToDrop);
			}

			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
		}

		private void RemoveSolitaryHinges()
		{
			List<HingeData> hingeDatas = new List<HingeData>(_levelModel.hingeDataList.Count);

			foreach(HingeData hingeData in _levelModel.hingeDataList)
			{
				if(!hingeData.connectedBubble.GridNodeData.IsConnectedToOtherNodes)
				{
					hingeDatas.Add(hingeData);
				}
			}

			if(hingeDatas.Count > 0)
			{
				_gameplayNoAllocCommands.DestroyHingesCommand.Execute(hingeDatas);
			}
		}

		private List<GridNodeData> FindGridNodesToDrop(HashSet<GridNodeData> gridNodesToDropPotentially)
		{
			ConnectivityFloodFill connectivityFloodFill = new ConnectivityFloodFill();
			HashSet<GridNodeData> checkedNodes = _gridNodeHashSetPool.Spawn();
			List<GridNodeData> gridNodesToDrop = new List<GridNodeData>(gridNodesToDropPotentially.Count);

			while(gridNodesToDropPotentially.Count > 0)
			{
				GridNodeData gridNodeData = gridNodesToDropPotentially.GetElement();
				// && binds tighter than ||, so a node is skipped if it is already dropped or if it
				// holds a bubble in the Shot state.
				if(gridNodeData.isDropped || gridNodeData.BubbleData != null && gridNodeData.BubbleData.state == BubbleState.Shot)
				{
					gridNodesToDropPotentially.Remove(gridNodeData);
					continue;
				}

				bool shouldNotFall = false;

				// checkedNodes is reused for every group and cleared at the end of each pass
				// before it goes back to the pool.
				connectivityFloodFill.FillFrom(gridNodeData, checkedNodes);

				foreach(GridNodeData checkedNode in checkedNodes)
				{
					BubbleData bubbleData = checkedNode.BubbleData;
					if(bubbleData != null)
					{
						if(bubbleData.hinge != null || bubbleData.pigeonHouse != null)
						{
							shouldNotFall = true;
						}
					}
				}

				foreach(GridNodeData gridNode in checkedNodes)
				{
					// Example: with two groups where only the first holds a hinged bubble, the
					// first stays and every node of the second is added.
					if(!shouldNotFall)
					{
						gridNodesToDrop.Add(gridNode);
					}

					gridNodesToDropPotentially.Remove(gridNode);
				}

				checkedNodes.Clear();
			}

			_gridNodeHashSetPool.Despawn(checkedNodes);

			return gridNodesToDrop;
		}
	}
}
