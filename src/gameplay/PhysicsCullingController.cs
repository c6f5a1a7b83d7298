/*
 * Brings culled ropes and grid nodes back into physics once the level's culling top edge scrolls
 * up past their starting height. On each late update it compares the model's culling top Y with
 * the highest value handled so far. Only when that value rises does it drain the two culled lists,
 * which are sorted ascending, from the front. Unculling a grid node also unculls its attached
 * ropes, so UncullRope can be called more than once for the same rope.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class PhysicsCullingController : BaseController
	{
		[Inject]
		public IGridNodeEngine _gridNodeEngine {private get; set;}
		[Inject]
		public IRopesEngine _ropesEngine {private get; set;}
		[Inject]
		public IUpdateEngine _updateEngine {private get; set;}
		[Inject]
		public LevelScrollModel _levelScrollModel {private get; set;}
		[Inject]
		public PhysicsCullingModel _physicsCullingModel {private get; set;}

		/// <summary>
		/// Highest culling edge already processed. It starts at float.MinValue, so the first real
		/// edge value triggers a pass.
		/// </summary>
		private float lastCullingTopY = float.MinValue;

		protected override void OnPostConstruct ()
		{
			_updateEngine.LateUpdateSignal.AddListener (HandleLateUpdate);
		}

		protected override void OnDeconstruct ()
		{
			_updateEngine.LateUpdateSignal.RemoveListener (HandleLateUpdate);
		}

		void HandleLateUpdate (float dt)
		{
			float cullingTopY = _levelScrollModel.currentCullingTopY;

			// A lower or equal edge cannot reveal anything new in ascending lists, so no work is
			// done. Example: last 10, current 12 gives a pass at 12; current 11 afterwards is
			// skipped.
			if (cullingTopY > lastCullingTopY) {
				lastCullingTopY = cullingTopY;

				ProcessRopes ();
				ProcessGridNodes ();
			}
		}

		void ProcessRopes ()
		{
			// process sortedCulledRopesList
			// remove from list and uncull while the first item is visible already
			while (_physicsCullingModel.sortedCulledRopesList.Count > 0) {
				LinkedListNode<RopeData> node = _physicsCullingModel.sortedCulledRopesList.First;
				RopeData rope = node.Value;

				// The list is ascending by initialYPos, so the first entry above the edge ends the
				// loop. Example: with edge 12 and entries 5, 11, 15, entries 5 and 11 are unculled
				// and the loop stops at 15.
				if (rope.physicsCullingInfo.initialYPos <= lastCullingTopY) {
					_ropesEngine.UncullRope (rope);

					// Removing the head is what advances First; without it the loop would keep
					// seeing the same node.
					_physicsCullingModel.sortedCulledRopesList.RemoveFirst ();
				} else {
					break;
				}
			}

		}
		
		void ProcessGridNodes ()
		{
			// process sortedCulledGridNodesList
			// remove from list and uncull while the first item is visible already
			while (_physicsCullingModel.sortedCulledGridNodesList.Count > 0) {
				LinkedListNode<GridNodeData> node = _physicsCullingModel.sortedCulledGridNodesList.First;
				GridNodeData gridNode = node.Value;

				if (gridNode.physicsCullingInfo.initialYPos <= lastCullingTopY) {
					UncullGridNode (gridNode);

					_physicsCullingModel.sortedCulledGridNodesList.RemoveFirst ();
				} else {
					break;
				}
			}
		}

		void UncullGridNode (GridNodeData gridNode)
		{
			_gridNodeEngine.SetIsCulled (gridNode, false);
			
			// uncull connected ropes
			foreach (RopeData rope in gridNode.attachedRopes) {
				_ropesEngine.UncullRope (rope);
			}
		}

	}
}
