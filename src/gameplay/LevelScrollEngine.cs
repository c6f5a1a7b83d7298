/*
 * Nothing happens until Setup runs. After that, each late update first scrolls, but only while the
 * scroll state is Idle, and then raises the culling top. The climb is capped by the level height
 * and by an optional blocking y, both measured against the screen top. The culling top only grows.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Moves the gameplay camera up the level as the lowest grid bubbles rise out of reach, never
    /// above the level top, and keeps the culling top one screen above the screen top.
    /// </summary>
    public class LevelScrollEngine : BaseEngine, ILevelScrollEngine
    {
        private const float SCROLL_SPEED = 4f;
        /// <summary>
        /// The lowest grid bubble is kept at most this far above the screen bottom.
        /// </summary>
        private const float LOWEST_BUBBLE_MAX_SCREEN_HEIGHT = 9f;

        [Inject]
        public LevelScrollModel _levelScrollModel { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

        [Inject]
        public IGridNodeEngine _gridNodeEngine { private get; set; }

        private float _levelHeight;
        private bool _isSetup;
        /// <summary>
        /// MaxValue means no blocking until SetScrollBlockingY sets a value.
        /// </summary>
        private float _scrollBlockingY = float.MaxValue;

        public float DistanceAllowedToMove
        {
            // Room left for the screen top, up to the lower of level height and blocking y, never
            // negative; e.g. level height 50, no block and a screen top at 42 give 8.
            get { return Mathf.Max(0f, Mathf.Min(_levelHeight, _scrollBlockingY) - GetCurrentScreenTopY()); }
        }

        public void SetScrollBlockingY(float y)
        {
            _scrollBlockingY = y;
        }

        public void Setup(float levelHeight, ObjectiveType objectiveType)
        {
            _levelHeight = levelHeight;
            _isSetup = true;
            UpdateCullingTop();
        }

        public float GetCurrentScreenTopY()
        {
            Camera camera = _gameplayCameraEngine.GetCamera();
            return camera.transform.position.y + camera.orthographicSize;
        }

        private void LateUpdate()
        {
            if (!_isSetup)
            {
                return;
            }
            if (_levelScrollModel.state == LevelScrollState.Idle)
            {
                Scroll(Time.deltaTime);
            }
            UpdateCullingTop();
        }

        private void Scroll(float dt)
        {
            // If no bubble is in the grid, lowestY stays MaxValue and only DistanceAllowedToMove
            // limits the climb.
            float lowestY = float.MaxValue;
            foreach (GridNodeData node in _levelModel.gridNodeList)
            {
                if (!node.isDropped && node.BubbleData != null && node.BubbleData.state == BubbleState.Grid)
                {
                    lowestY = Mathf.Min(lowestY, _gridNodeEngine.GetGridNodePosition(node).y);
                }
            }
            Camera camera = _gameplayCameraEngine.GetCamera();
            float screenBottomY = camera.transform.position.y - camera.orthographicSize;
            // E.g. a camera at y 10 with size 8 has its bottom at 2; a lowest bubble at 14 gives
            // 14 - 2 - 9 = 3, so the camera climbs at most 3 units, at no more than 4 units per
            // second.
            float distance = Mathf.Min(lowestY - screenBottomY - LOWEST_BUBBLE_MAX_SCREEN_HEIGHT, DistanceAllowedToMove);
            if (distance > 0f)
            {
                camera.transform.position += Vector3.up * Mathf.Min(distance, SCROLL_SPEED * dt);
            }
        }

        private void UpdateCullingTop()
        {
            Camera camera = _gameplayCameraEngine.GetCamera();
            // The culling top sits twice the orthographic size, one screen height, above the
            // screen top, and Max keeps it from ever moving down.
            _levelScrollModel.currentCullingTopY = Mathf.Max(_levelScrollModel.currentCullingTopY,
                GetCurrentScreenTopY() + 2f * camera.orthographicSize);
        }
    }
}
