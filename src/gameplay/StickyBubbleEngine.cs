/*
 * Creates, drops, lets fall and destroys sticky bubbles. Each instance from the prefab gets its
 * StickyBubbleBehaviour and GridNodeBehaviour attached to the data and to its grid node.
 * Behaviours report collisions through StickyBubbleCollisionSignal, which Awake subscribes to. A
 * collision that passes the filters puts the other node into grid physics and dispatches
 * OnSnapStickyBubbleSignal, which StickyBubbleController turns into a snap command.
 */
using System;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	public class StickyBubbleEngine : BaseEngine, IStickyBubbleEngine
	{
		public StickyBubbleBehaviour prefab;

		public HexGrid hexGrid;

		public Signal<StickyBubbleBehaviour, GameObject> StickyBubbleCollisionSignal = new Signal<StickyBubbleBehaviour, GameObject>();
		public Signal<GridNodeData, GridNodeData> OnSnapStickyBubbleSignal { get; private set; }

		public StickyBubbleEngine()
		{
			OnSnapStickyBubbleSignal = new Signal<GridNodeData, GridNodeData>();
		}

		private void Awake()
		{
			StickyBubbleCollisionSignal.AddListener(HandleStickyBubbleCollision);
		}

		/// <summary>
		/// The prefab must carry both behaviours. initialYPos is recorded after the hex-grid
		/// position is applied, so it holds the world y of that cell.
		/// </summary>
		public void CreateStickyBubble(StickyBubbleData data, int gridX, int gridY)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(prefab.gameObject);
			StickyBubbleBehaviour stickyBubbleBehaviour = gameObject.GetComponent<StickyBubbleBehaviour>();
			GridNodeBehaviour gridNodeBehaviour = gameObject.GetComponent<GridNodeBehaviour>();
			BaseEngine.AttachBehaviourToData(data, stickyBubbleBehaviour);
			BaseEngine.AttachBehaviourToData(data.GridNodeData, gridNodeBehaviour);
			gameObject.transform.SetParent(base.transform);
			gameObject.transform.position = hexGrid.ToWorldPosition(new IntVector2(gridX, gridY));
			data.GridNodeData.physicsCullingInfo.initialYPos = gameObject.transform.position.y;
			stickyBubbleBehaviour.SetStickBubbleEngine(this);
		}

		/// <summary>
		/// Detaches the grid node behaviour first, then detaches the sticky behaviour and destroys
		/// its game object.
		/// </summary>
		public void DestroyStickyBubble(StickyBubbleData data)
		{
			BaseEngine.DetachDataBehaviour<GridNodeData, GridNodeBehaviour>(data.GridNodeData);
			BaseEngine.DetachDataBehaviour<StickyBubbleData, StickyBubbleBehaviour>(data).DestroyGameObject();
		}

		public void DropStickyBubble(StickyBubbleData data)
		{
			StickyBubbleBehaviour behaviourFromData = BaseEngine.GetBehaviourFromData<StickyBubbleBehaviour>(data);
			GameElementPhysicsSetupHelper.ConfigureForDrop(behaviourFromData);
		}

		public void MakeStickyBubbleFallThrough(StickyBubbleData data)
		{
			StickyBubbleBehaviour behaviourFromData = BaseEngine.GetBehaviourFromData<StickyBubbleBehaviour>(data);
			GameElementPhysicsSetupHelper.ConfigureForFallDown(behaviourFromData);
		}

		private void HandleStickyBubbleCollision(StickyBubbleBehaviour stickyBubbleBehaviour, GameObject otherObject)
		{
			string tag = otherObject.tag;
			if (!TagsHelper.IsConnectableToGrid(tag))
			{
				return;
			}
			GridNodeBehaviour component = otherObject.GetComponent<GridNodeBehaviour>();
			// Unity's bool conversion is false for a missing or destroyed component.
			if ((bool)component)
			{
				GridNodeData gridNodeData = stickyBubbleBehaviour.data.GridNodeData;
				GridNodeData gridNode = component.data;
				// Skips the collision only when both nodes are dropped. Example: a dropped sticky
				// bubble hitting a grid bubble continues.
				if (!gridNodeData.isDropped || !gridNode.isDropped)
				{
					// Nodes that are already adjacent either way are ignored, so repeated contacts
					// do not connect the pair twice.
					if (!gridNodeData.adjacentNodes.Contains(gridNode) && !gridNode.adjacentNodes.Contains(gridNodeData))
					{
						ConfigureForGrid(gridNode);
						OnSnapStickyBubbleSignal.Dispatch(gridNodeData, gridNode);
					}
				}
			}
		}

		/// <summary>
		/// Checks bubble, then iron bubble, then sticky bubble. Only the first one present is
		/// switched to grid physics, and a node with none of them is left as it is.
		/// </summary>
		private static void ConfigureForGrid(GridNodeData gridNode)
		{
			if (gridNode.BubbleData != null)
			{
				BubbleBehaviour behaviourFromData = BaseEngine.GetBehaviourFromData<BubbleBehaviour>(gridNode.BubbleData);
				GameElementPhysicsSetupHelper.ConfigureForGrid(behaviourFromData);
			}
			else if (gridNode.IronBubbleData != null)
			{
				IronBubbleBehaviour behaviourFromData2 = BaseEngine.GetBehaviourFromData<IronBubbleBehaviour>(gridNode.IronBubbleData);
				GameElementPhysicsSetupHelper.ConfigureForGrid(behaviourFromData2);
			}
			else if (gridNode.StickyBubbleData != null)
			{
				StickyBubbleBehaviour behaviourFromData3 = BaseEngine.GetBehaviourFromData<StickyBubbleBehaviour>(gridNode.StickyBubbleData);
				GameElementPhysicsSetupHelper.ConfigureForGrid(behaviourFromData3);
			}
		}
	}
}
