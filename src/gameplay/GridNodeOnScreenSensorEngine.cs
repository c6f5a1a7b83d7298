/*
 * On every physics step, tests each grid node's view against the visible rectangle of the
 * orthographic gameplay camera. It dispatches entered or left signals for nodes whose state
 * changed since the previous step. Changes are collected in a first pass and applied in a second,
 * so listeners run only after the whole node list has been scanned.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Reports grid nodes entering and leaving the gameplay camera's view.
    /// </summary>
    public class GridNodeOnScreenSensorEngine : BaseEngine, IGridNodeOnScreenSensorEngine
    {
        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

        private readonly HashSet<GridNodeData> _onScreenNodes = new HashSet<GridNodeData>();
        private readonly List<GridNodeData> _changedNodes = new List<GridNodeData>();

        public Signal<GridNodeData> GridNodeEnteredScreenSignal { get; private set; }
        public Signal<GridNodeData> GridNodeLeftScreenSignal { get; private set; }

        public GridNodeOnScreenSensorEngine()
        {
            GridNodeEnteredScreenSignal = new Signal<GridNodeData>();
            GridNodeLeftScreenSignal = new Signal<GridNodeData>();
        }

        private void FixedUpdate()
        {
            // Does nothing until a LevelModel has been injected.
            if (_levelModel == null)
            {
                return;
            }
            Camera camera = _gameplayCameraEngine.GetCamera();
            // orthographicSize is half the view height in world units, and the width follows from
            // aspect: a size of 8 with an aspect of 0.5 gives a half width of 4.
            float halfHeight = camera.orthographicSize;
            float halfWidth = halfHeight * camera.aspect;
            Vector3 center = camera.transform.position;
            _changedNodes.Clear();
            foreach (GridNodeData node in _levelModel.gridNodeList)
            {
                GridNodeBehaviour behaviour = GetBehaviourFromData<GridNodeBehaviour>(node);
                // Nodes without a view object are skipped and keep the on-screen state they last
                // had.
                if (behaviour == null)
                {
                    continue;
                }
                Vector3 p = behaviour.transform.position;
                // A node exactly on an edge counts as on screen.
                bool isOnScreen = Mathf.Abs(p.x - center.x) <= halfWidth && Mathf.Abs(p.y - center.y) <= halfHeight;
                if (isOnScreen != _onScreenNodes.Contains(node))
                {
                    _changedNodes.Add(node);
                }
            }
            foreach (GridNodeData node in _changedNodes)
            {
                // Add succeeds only for a node that was off screen, so a false result means the
                // node has just left.
                if (_onScreenNodes.Add(node))
                {
                    GridNodeEnteredScreenSignal.Dispatch(node);
                }
                else
                {
                    _onScreenNodes.Remove(node);
                    GridNodeLeftScreenSignal.Dispatch(node);
                }
            }
        }
    }
}
