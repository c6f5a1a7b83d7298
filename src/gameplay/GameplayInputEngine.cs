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

        private void Update()
        {
            throw new NotImplementedException("J22");
        }
    }
}
