/*
 * Signals a grid node when its view enters or leaves the gameplay camera's view.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IGridNodeOnScreenSensorEngine : IBaseEngine
    {
        Signal<GridNodeData> GridNodeEnteredScreenSignal { get; }
        Signal<GridNodeData> GridNodeLeftScreenSignal { get; }
    }
}
