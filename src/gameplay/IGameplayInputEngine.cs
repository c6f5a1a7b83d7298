using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The player's touches on the gameplay field, in screen coordinates.
    /// </summary>
    public interface IGameplayInputEngine : IBaseEngine
    {
        Signal<Vector2> TapSignal { get; }
        Signal<Vector2, GameplayInputEngine.DragInputState> DragSignal { get; }
    }
}
