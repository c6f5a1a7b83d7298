using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Frame signals carrying the frame's delta time: scaled for Update and LateUpdate, unscaled
    /// for UnscaledUpdateSignal.
    /// </summary>
    public interface IUpdateEngine : IBaseEngine
    {
        Signal<float> UpdateSignal { get; }
        Signal<float> LateUpdateSignal { get; }
        Signal<float> UnscaledUpdateSignal { get; }
    }
}
