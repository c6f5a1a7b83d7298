using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Bomb rush button engine. It shows and hides the button, plays an activation animation to
    /// yield on, and emits RequestActivationSignal.
    /// </summary>
    public interface IBombRushButtonEngine : IBaseEngine
    {
        void Show();
        void Hide();

        Coroutine PlayActivationAnimation();
        ButtonSignal RequestActivationSignal { get; }
    }
}
