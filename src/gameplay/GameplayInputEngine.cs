using System;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Turns the player's pointer on the gameplay field into taps and drags.
    /// </summary>
    public class GameplayInputEngine : BaseEngine, IGameplayInputEngine
    {
        public enum DragInputState
        {
            Started,
            InProgress,
            Ended
        }

        public Signal<Vector2> TapSignal { get; private set; }
        public Signal<Vector2, DragInputState> DragSignal { get; private set; }

        public GameplayInputEngine()
        {
            TapSignal = new Signal<Vector2>();
            DragSignal = new Signal<Vector2, DragInputState>();
        }

        /// <summary>
        /// Pointer travel, in pixels, past which a touch is a drag rather than a tap.
        /// </summary>
        private const float DRAG_THRESHOLD = 20f;

        private bool _isPressed;
        private bool _isDragging;
        private Vector2 _pressPosition;

        /// <summary>
        /// A press released where it began is a tap; once it moves, it is a drag that starts,
        /// continues each frame and ends on release.
        /// </summary>
        private void Update()
        {
            Vector2 position = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                _isPressed = true;
                _isDragging = false;
                _pressPosition = position;
            }
            if (_isPressed && !_isDragging && (position - _pressPosition).magnitude > DRAG_THRESHOLD)
            {
                _isDragging = true;
                DragSignal.Dispatch(_pressPosition, DragInputState.Started);
            }
            if (_isDragging && Input.GetMouseButton(0))
            {
                DragSignal.Dispatch(position, DragInputState.InProgress);
            }
            if (_isPressed && Input.GetMouseButtonUp(0))
            {
                _isPressed = false;
                if (_isDragging)
                {
                    DragSignal.Dispatch(position, DragInputState.Ended);
                }
                else
                {
                    TapSignal.Dispatch(position);
                }
            }
        }
    }
}
