/*
 * Plays the level intro pan. The camera jumps up by the scroll engine's allowed distance and
 * scrolls back down to where it was, while a skip overlay shows and the scroll model is held in
 * the overview state. A tap or drag stops the slow scroll and covers the rest of the distance with
 * a short tween. Afterwards it waits out any pause, snaps the camera to the exact start position
 * and restores the previous scroll state.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ShowLevelOverviewCommand : AsyncCommand
    {
        /// <summary>
        /// Slow scroll speed in world units per second; QUICK_OVERVIEW_COEFFICIENT is the skip
        /// tween's speed in the same units, and MAX_WAIT_TIME caps that tween's duration in
        /// seconds.
        /// </summary>
        const float OVERVIEW_SPEED = 3.0f;
        const float QUICK_OVERVIEW_COEFFICIENT = 36f;
        const float MAX_WAIT_TIME = 3.0f;

        [Inject]
        public LevelScrollModel _levelScrollModel
        {
            private get;
            set;
        }

        [Inject]
        public IGameplayInputEngine _gameplayInputEngine
        {
            private get;
            set;
        }

        [Inject]
        public IGameplayCameraEngine _gameplayCameraEngine
        {
            private get;
            set;
        }

        [Inject]
        public ILevelScrollEngine _levelScrollEngine
        {
            private get;
            set;
        }

        [Inject]
        public GameplayUISignals _gameplayUISignals
        {
            private get;
            set;
        }

        /// <summary>
        /// Set by either input handler and reset at the start of each run.
        /// </summary>
        private bool _hasTappedOrDragged;

        protected override IEnumerator Run()
        {
            _hasTappedOrDragged = false;

            // start listening
            _gameplayInputEngine.TapSignal.AddListener(HandleTap);
            _gameplayInputEngine.DragSignal.AddListener(HandleDrag);

            // show skip overlay
            var skipDialogRoot = SceneRoot.GetInstance<GameplayScrollSkipDialogRoot>();
            skipDialogRoot.Show();

            // morph to new state
            LevelScrollState oldLevelScrollState = _levelScrollModel.state;
            _levelScrollModel.state = LevelScrollState.WaitingForOverviewToFinish;

            // calculate from where we start
            Transform cameraTransform = _gameplayCameraEngine.GetCamera().transform;

            // calculate from where we want to end and move where we actually want to end
            Vector3 targetPosition = cameraTransform.position;
            cameraTransform.position += Vector3.up * _levelScrollEngine.DistanceAllowedToMove;

            // start animation
            while (cameraTransform.position.y > targetPosition.y && !_hasTappedOrDragged)
            {
                cameraTransform.Translate(Vector3.down * OVERVIEW_SPEED * Time.deltaTime);
                yield return null;
            }
            //stop listening
            _gameplayInputEngine.TapSignal.RemoveListener(HandleTap);
            _gameplayInputEngine.DragSignal.RemoveListener(HandleDrag);

            // dismiss skip overlay
            skipDialogRoot.Hide();
            if (cameraTransform.position.y > targetPosition.y)
            {
                // For example, 72 units left gives 72 / 36 = 2 seconds, while 180 units left gives
                // 5 seconds, capped to 3.
                float quickLeftOverviewTime = (cameraTransform.position.y - targetPosition.y) / QUICK_OVERVIEW_COEFFICIENT;
                quickLeftOverviewTime =  Mathf.Min(quickLeftOverviewTime, MAX_WAIT_TIME);
                yield return cameraTransform.DOMove(targetPosition, quickLeftOverviewTime).WaitForCompletion();
            }

            _gameplayUISignals.toUI.setPauseButtonEnabled.Dispatch(false);

            // restore old state
            bool sentWarning = false;
            // A timeScale at or below zero counts as paused; the restore waits for unpause and
            // logs the warning only once.
            while (Time.timeScale <= 0)
            {
        		if (!sentWarning) {
        			SBDebug.LogWarning("Pause overview routine because of pause menu!");
        			sentWarning = true;
        		}
                yield return null;
            }

            // Snaps exactly to the start, since the last slow-scroll step can end below it.
            cameraTransform.position = targetPosition;
            _levelScrollModel.state = oldLevelScrollState;
        }

        private void HandleTap(Vector2 position)
        {
            _hasTappedOrDragged = true;
        }

        private void HandleDrag(Vector2 position, GameplayInputEngine.DragInputState dragInputState)
        {
            _hasTappedOrDragged = true;
        }
    }
}
